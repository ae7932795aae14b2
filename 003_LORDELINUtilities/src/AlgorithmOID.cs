/*
 * Holds ASN.1 object identifiers as dotted-decimal string constants, grouped by the arc they hang
 * from, so other code can compare an identifier it has read against a named value. Each constant
 * is a full path, and a child repeats its parent's prefix with more arcs added. Some names share
 * one string, so a value cannot be mapped back to one name, and a C# switch cannot list two such
 * names as separate case labels. Because these are const, callers get the string compiled in, and
 * they keep the old value until they are rebuilt.
 */
namespace LORDELIN.Utilities
{
	// ---------------------------------------------------

	/// <summary>
	/// Summary description for AlgorithmOID
	/// </summary>
	public struct AlgorithmOID
	{
		#region RSA 

		/// <summary>
		/// Root arc for this group; every constant in the region starts with this prefix.
		/// </summary>
		public const string RSA					= "1.2.840.113549";
		/// <summary>
		/// Adds arc 1 to the root; PKCS_1 through PKCS_12 hang from it.
		/// </summary>
		public const string PKCS 				= "1.2.840.113549.1";
		/// <summary>
		/// Arcs 2 and 3 under the root are siblings of PKCS; RSA_ENCRYPT is the parent of
		/// RSA_RC2CBC and the other values ending in .3.n.
		/// </summary>
		public const string RSA_HASH			= "1.2.840.113549.2";
		public const string RSA_ENCRYPT			= "1.2.840.113549.3";
		/// <summary>
		/// No PKCS_11 exists here, so the numbered series jumps from PKCS_10 to PKCS_12.
		/// </summary>
		public const string PKCS_1				= "1.2.840.113549.1.1";
		public const string PKCS_2				= "1.2.840.113549.1.2";
		public const string PKCS_3				= "1.2.840.113549.1.3";
		public const string PKCS_4				= "1.2.840.113549.1.4";
		public const string PKCS_5				= "1.2.840.113549.1.5";
		public const string PKCS_6				= "1.2.840.113549.1.6";
		public const string PKCS_7				= "1.2.840.113549.1.7";
		public const string PKCS_8				= "1.2.840.113549.1.8";
		public const string PKCS_9				= "1.2.840.113549.1.9";
		public const string PKCS_10				= "1.2.840.113549.1.10";
		public const string PKCS_12				= "1.2.840.113549.1.12";


		// PKCS #1 OIDs



		//n modulus; e public exponent; d private exponent

		public const string RSA_MD2 			= "1.2.840.113549.1.1.2";	// (n,e) (n,d)
		/// <summary>
		/// Listed in the order 2, 3, 4, 1, so the last arc does not follow the order of the lines.
		/// </summary>
		public const string RSA_MD4 			= "1.2.840.113549.1.1.3";	// (n,e) (n,d)
		public const string RSA_MD5 			= "1.2.840.113549.1.1.4";	// (n,e) (n,d)
		/// <summary>
		/// Ends in .1.1.1, the first child of PKCS_1, although it is listed after the .2 to .4
		/// entries.
		/// </summary>
		public const string RSA_RSA				= "1.2.840.113549.1.1.1";	// (n,e) (n,d)

		/// <summary>
		/// Same strings as RSA_MD2, RSA_MD4 and RSA_MD5 above, so either name matches the same
		/// identifier.
		/// </summary>
		public const string RSA_MD2RSA 			= "1.2.840.113549.1.1.2";
		public const string RSA_MD4RSA 			= "1.2.840.113549.1.1.3";
		public const string RSA_MD5RSA 			= "1.2.840.113549.1.1.4";
		public const string RSA_SHA1RSA			= "1.2.840.113549.1.1.5";
		public const string RSA_SETOAEP_RSA		= "1.2.840.113549.1.1.6";

		/// <summary>
		/// Sits under PKCS_3 (…1.3), not PKCS_1.
		/// </summary>
		public const string RSA_DH				= "1.2.840.113549.1.3.1";	//(y,x)
		public const string RSA_data			= "1.2.840.113549.1.7.1";


		// note, CSP 1.1 doesn't support envelopes, but they listed
		// them (so I'm including them as well for completeness)
		public const string RSA_signedData		= "1.2.840.113549.1.7.2";
		/// <summary>
		/// The content-type identifiers are the children of PKCS_7, numbered 2 to 6 after
		/// RSA_data's 1.
		/// </summary>
		public const string RSA_envelopedData	= "1.2.840.113549.1.7.3";
		public const string RSA_signEnvData		= "1.2.840.113549.1.7.4";
		public const string RSA_digestedData	= "1.2.840.113549.1.7.5";
		/// <summary>
		/// Same string as RSA_digestedData, so both names match one identifier.
		/// </summary>
		public const string RSA_hashedData		= "1.2.840.113549.1.7.5";
		public const string RSA_encryptedData	= "1.2.840.113549.1.7.6";

		/// <summary>
		/// Attribute identifiers under PKCS_9, numbered 1 to 9 in order.
		/// </summary>
		public const string RSA_emailAddr		= "1.2.840.113549.1.9.1";
		public const string RSA_unstructName	= "1.2.840.113549.1.9.2";
		public const string RSA_contentType		= "1.2.840.113549.1.9.3";
		public const string RSA_messageDigest	= "1.2.840.113549.1.9.4";
		public const string RSA_signingTime		= "1.2.840.113549.1.9.5";
		public const string RSA_counterSign		= "1.2.840.113549.1.9.6";
		public const string RSA_challengePwd	= "1.2.840.113549.1.9.7";
		public const string RSA_unstructAddr	= "1.2.840.113549.1.9.8";
		public const string RSA_extCertAttrs	= "1.2.840.113549.1.9.9";

		/// <summary>
		/// Child 15 of PKCS_9, after a gap from 9.
		/// </summary>
		public const string RSA_SMIMECapabilities = "1.2.840.113549.1.9.15";
		/// <summary>
		/// One level below RSA_SMIMECapabilities, so a prefix test against that constant also
		/// matches this one.
		/// </summary>
		public const string RSA_preferSignedData  = "1.2.840.113549.1.9.15.1";

		// all the algorithms we support are actually part of the PKCS too
		public const string RSA_RC2CBC			= "1.2.840.113549.3.2";
		/// <summary>
		/// The values ending in .2, .4, .7 and .9 sit under RSA_ENCRYPT; the numbers between them
		/// are not defined here.
		/// </summary>
		public const string RSA_RC4				= "1.2.840.113549.3.4";
		public const string RSA_DES_EDE3_CBC	= "1.2.840.113549.3.7";
		public const string RSA_RC5_CBCPad		= "1.2.840.113549.3.9";

		// missing from CryptoAPI, but we'll include them anyway

		public const string ANSI_x942			= "1.2.840.10046";
		/// <summary>
		/// Starts with ANSI_x942's prefix and adds .2.1.
		/// </summary>
		public const string ANSI_x942_DH		= "1.2.840.10046.2.1";
		public const string X957				= "1.2.840.10040";
		public const string X957_DSA			= "1.2.840.10040.4.1";
		/// <summary>
		/// Same string as DSAwithSHA1b below.
		/// </summary>
		public const string DATA_STRUCTURE		= "1.2.840.10040.4.3";


		#endregion
        #region DSA in PKI

		/// <summary>
		/// Two-arc root; the DSALG values below extend it.
		/// </summary>
		public const string DS					= "2.5";
		public const string DSALG				= "2.5.8";
		public const string DSALG_CRPT			= "2.5.8.1";
		public const string DSALG_HASH			= "2.5.8.2";
		public const string DSALG_SIGN			= "2.5.8.3";

		/// <summary>
		/// One level under DSALG_CRPT, its first child.
		/// </summary>
		public const string DSALG_RSA			= "2.5.8.1.1";

        #endregion
        #region OIW

		/// <summary>
		/// Root of the OIWSEC and OIWDIR groups.
		/// </summary>
		public const string OIW					= "1.3.14";
		/// <summary>
		/// The OIWSEC_ values below append one arc to this prefix, numbered 2 to 29 with 5 left
		/// out.
		/// </summary>
		public const string OIWSEC				= "1.3.14.3.2";
		public const string OIWSEC_md4RSA		= "1.3.14.3.2.2";
		public const string OIWSEC_md5RSA		= "1.3.14.3.2.3";
		/// <summary>
		/// Both OIWSEC_md4RSA and this name exist, and they differ only in the last arc (2 versus
		/// 4).
		/// </summary>
		public const string OIWSEC_md4RSA2		= "1.3.14.3.2.4";
		public const string OIWSEC_desECB		= "1.3.14.3.2.6";
		public const string OIWSEC_desCBC		= "1.3.14.3.2.7";
		public const string OIWSEC_desOFB		= "1.3.14.3.2.8";
		public const string OIWSEC_desCFB		= "1.3.14.3.2.9";
		public const string OIWSEC_desMAC		= "1.3.14.3.2.10";
		public const string OIWSEC_rsaSign		= "1.3.14.3.2.11";
		/// <summary>
		/// Same string as DSA in the last region.
		/// </summary>
		public const string OIWSEC_dsa			= "1.3.14.3.2.12";
		/// <summary>
		/// Same string as DSAwithSHA.
		/// </summary>
		public const string OIWSEC_shaDSA		= "1.3.14.3.2.13";
		public const string OIWSEC_mdc2RSA		= "1.3.14.3.2.14";
		public const string OIWSEC_shaRSA		= "1.3.14.3.2.15";
		public const string OIWSEC_dhCommMod	= "1.3.14.3.2.16";
		public const string OIWSEC_desEDE		= "1.3.14.3.2.17";
		public const string OIWSEC_sha			= "1.3.14.3.2.18";
		public const string OIWSEC_mdc2			= "1.3.14.3.2.19";
		public const string OIWSEC_dsaComm		= "1.3.14.3.2.20";
		public const string OIWSEC_dsaCommSHA	= "1.3.14.3.2.21";
		public const string OIWSEC_rsaXchg		= "1.3.14.3.2.22";
		public const string OIWSEC_keyHashSeal	= "1.3.14.3.2.23";
		public const string OIWSEC_md2RSASign	= "1.3.14.3.2.24";
		public const string OIWSEC_md5RSASign	= "1.3.14.3.2.25";
		/// <summary>
		/// Same string ends the SHA-1 hash entry; a signature with the same hash uses arc 29
		/// instead.
		/// </summary>
		public const string OIWSEC_sha1			= "1.3.14.3.2.26";
		/// <summary>
		/// Same string as DSAwithSHA1.
		/// </summary>
		public const string OIWSEC_dsaSHA1		= "1.3.14.3.2.27";
		public const string OIWSEC_dsaCommSHA1	= "1.3.14.3.2.28";
		public const string OIWSEC_sha1RSASign	= "1.3.14.3.2.29";

		/// <summary>
		/// A second branch under OIW, at arcs 7.2, apart from OIWSEC's 3.2.
		/// </summary>
		public const string OIWDIR				= "1.3.14.7.2";
		public const string OIWDIR_CRPT			= "1.3.14.7.2.1";
		public const string OIWDIR_HASH			= "1.3.14.7.2.2";
		public const string OIWDIR_SIGN			= "1.3.14.7.2.3";


		/// <summary>
		/// Child of OIWDIR_HASH (…7.2.2).
		/// </summary>
		public const string OIWDIR_md2			= "1.3.14.7.2.2.1";
		/// <summary>
		/// Child of OIWDIR_SIGN (…7.2.3).
		/// </summary>
		public const string OIWDIR_md2RSA		= "1.3.14.7.2.3.1";
        #endregion
        #region INFOSEC

		/// <summary>
		/// The INFOSEC_ values append .1.n to this root, with n running from 1 to 21 without gaps.
		/// </summary>
		public const string INFOSEC							= "2.16.840.1.101.2.1";
		public const string INFOSEC_sdnsSignature			= "2.16.840.1.101.2.1.1.1";
		public const string INFOSEC_mosaicSignature			= "2.16.840.1.101.2.1.1.2";
		public const string INFOSEC_sdnsConfidentiality		= "2.16.840.1.101.2.1.1.3";
		public const string INFOSEC_mosaicConfidentiality	= "2.16.840.1.101.2.1.1.4";
		public const string INFOSEC_sdnsIntegrity			= "2.16.840.1.101.2.1.1.5";
		public const string INFOSEC_mosaicIntegrity			= "2.16.840.1.101.2.1.1.6";
		public const string INFOSEC_sdnsTokenProtection		= "2.16.840.1.101.2.1.1.7";
		public const string INFOSEC_mosaicTokenProtection	= "2.16.840.1.101.2.1.1.8";
		public const string INFOSEC_sdnsKeyManagement		= "2.16.840.1.101.2.1.1.9";
		public const string INFOSEC_mosaicKeyManagement		= "2.16.840.1.101.2.1.1.10";
		public const string INFOSEC_sdnsKMandSig			= "2.16.840.1.101.2.1.1.11";
		public const string INFOSEC_mosaicKMandSig			= "2.16.840.1.101.2.1.1.12";
		public const string INFOSEC_SuiteASignature			= "2.16.840.1.101.2.1.1.13";
		public const string INFOSEC_SuiteAConfidentiality	= "2.16.840.1.101.2.1.1.14";
		public const string INFOSEC_SuiteAIntegrity			= "2.16.840.1.101.2.1.1.15";
		public const string INFOSEC_SuiteATokenProtection	= "2.16.840.1.101.2.1.1.16";
		public const string INFOSEC_SuiteAKeyManagement		= "2.16.840.1.101.2.1.1.17";
		public const string INFOSEC_SuiteAKMandSig			= "2.16.840.1.101.2.1.1.18";
		public const string INFOSEC_mosaicUpdatedSig		= "2.16.840.1.101.2.1.1.19";
		public const string INFOSEC_mosaicKMandUpdSig		= "2.16.840.1.101.2.1.1.20";
		public const string INFOSEC_mosaicUpdatedInteg		= "2.16.840.1.101.2.1.1.21";

        #endregion
        #region Internet Public Key Infrastructure (using X.509) (PKIX) - RFC 3279

		/// <summary>
		/// Only constant in its region.
		/// </summary>
		public const string PKIX_NO_SIGNATURE	= "1.3.6.1.5.5.7.6.2";

        #endregion
		#region FIPS PUB 180-2
		/// <summary>
		/// The three hash values share the prefix 2.16.840.1.101.3.4.2 and end in 1, 2 and 3.
		/// </summary>
		public const string SHA256 = "2.16.840.1.101.3.4.2.1";
		public const string SHA384 = "2.16.840.1.101.3.4.2.2";
		public const string SHA512 = "2.16.840.1.101.3.4.2.3";
		/// <summary>
		/// Same string as RSAPss.
		/// </summary>
		public const string RSA_SSA_PSS = "1.2.840.113549.1.1.10";
		/// <summary>
		/// Same string as SHA256RSA.
		/// </summary>
		public const string SHA256WithRSA = "1.2.840.113549.1.1.11";
		/// <summary>
		/// This region re-declares many earlier identifiers under new names; check by value before
		/// adding a constant, to find an existing name.
		/// </summary>
		public const string DSAwithSHA = "1.3.14.3.2.13";
		public const string DSAwithSHA1 = "1.3.14.3.2.27";
		/// <summary>
		/// Same string as DATA_STRUCTURE.
		/// </summary>
		public const string DSAwithSHA1b = "1.2.840.10040.4.3";
		/// <summary>
		/// MD2RSA, MD5RSA and SHARSA repeat RSA_MD2RSA, RSA_MD5RSA and RSA_SHA1RSA.
		/// </summary>
		public const string MD2RSA = "1.2.840.113549.1.1.2";
		public const string MD5RSA = "1.2.840.113549.1.1.4";
		public const string SHARSA = "1.2.840.113549.1.1.5";
		/// <summary>
		/// Numbered 14 although it appears before 11 to 13.
		/// </summary>
		public const string SHA224RSA = "1.2.840.113549.1.1.14";
		public const string SHA256RSA = "1.2.840.113549.1.1.11";
		public const string SHA384RSA = "1.2.840.113549.1.1.12";
		public const string SHA512RSA = "1.2.840.113549.1.1.13";
		/// <summary>
		/// Its own arc, 1.3.36, shared only with the next line.
		/// </summary>
		public const string RipeMd160WithRSA = "1.3.36.3.3.1.2";
		public const string RipeMd128WithRSA = "1.3.36.3.3.1.3";
		#endregion
		#region draft-ietf-pkix-ac-aes-00
		/// <summary>
		/// Same string as OIWSEC_dsa.
		/// </summary>
		public const string DSA = "1.3.14.3.2.12";
		/// <summary>
		/// Same string as X957_DSA, under that arc rather than under the RSA root.
		/// </summary>
		public const string RSA_DSA = "1.2.840.10040.4.1";
		public const string RSAPss = "1.2.840.113549.1.1.10";
		/// <summary>
		/// Arcs 7 and 8 under PKCS_1 sit beside RSA_SSA_PSS's 10.
		/// </summary>
		public const string RSAOaep = "1.2.840.113549.1.1.7";
		public const string MGF1 = "1.2.840.113549.1.1.8";
		/// <summary>
		/// The elliptic-curve values share the prefix 1.2.840.10045; the signature entry is under
		/// .4, the field types under .1.
		/// </summary>
		public const string ECDSA = "1.2.840.10045.4.1";
		public const string EC_PRIME_FIELD = "1.2.840.10045.1.1";
		public const string EC_BINARY_FIELD = "1.2.840.10045.1.2";
		#endregion
	}	//===EOF=======================================================================
}
