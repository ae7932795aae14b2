using System;
using System.Collections;

namespace LORDELIN.Utilities
{
    //=========================================================================================================
    /// CompositeTLV class represents a composite structure of TLV objects
    /// <para>Use this class when you suspect that the value of the TLV is actually built up of a list of TLV's.</para>
    /// <para>NOTE: Once you impose such a structure, you need to re-compute the Length of the TLV. To do this, there are two ways:
    /// <list type="number">
    ///		<item>
    ///			<description>If you are one of those methods in the hosting class(es) again u can use reflection as follows:</description>
    /// MethodInfo m = base.GetType().GetMethod("SetLength");
    /// m.Invoke(base, null);
    ///		</item>
    ///		<item>
    ///			<description>If you are outside the class, you can do this instead (must invole to make it work)</description>
    /// base.GetType().InvokeMember("SetLength", BindingFlags.InvokeMethod, null, object, null);
    ///		</item>
    /// </list>
    /// <para> NOTE: If you can use the instance directly use reflection. Reflection is a very expensive operation.
    /// </para>
    ///
    public class CompositeTLV : TLV
    {
        /// <summary>
        /// a list of (im)mediate objects this instance contains.
        /// </summary>
        public IList InnerObjects = new ArrayList();

        /// <remarks>
        /// Overloading the Value property inside the base class. This is done in order for us to be able to retreieve the TLV's
        /// nested inside this class represented as an array of bytes.
        /// </remarks>
        public override byte[] Value
        {
            // Same scheme as CompositeAsn1.Value: the child values are concatenated in list order,
            // and an empty list gives an empty array.
            get
            {
                int iLen = InnerObjects.Count;

                byte[][] retVal = new byte[iLen][];

                int i = 0;
                int iSize = 0;

                for (i = 0; i < iLen; i++)
                {
                    TLV cur = (TLV)InnerObjects[i];
                    retVal[i] = cur.Value;
                    iSize += retVal[i].Length;
                }

                byte[] compArray = new byte[iSize];
                
                int iOffset = 0;
                for (i = 0; i < iLen; i++)
                {
                    // BlockCopy works on byte offsets. That is safe here because the arrays are
                    // byte arrays.
                    Buffer.BlockCopy(retVal[i], 0, compArray, iOffset, retVal[i].Length);
                    iOffset += retVal[i].Length;
                }

                return compArray;
            }	// get
            set { throw new System.ArgumentException("Cannot set CompositeTLV.Value. Only allow increments to InnerObjects."); }	// set
        }	// Valkue

        /// <summary>
        /// Indexer exposed to return TLV's based on some pattern (path+depth)
        /// </summary>
        /// <remarks>
        /// May be too restrictive. It requires each child TLV in the hierarchy implement CompositeTLV. Where
        /// for the last child it should implement TLV
        /// </remarks>
        public virtual TLV this[int tag]
        {
            // Searches depth-first in list order and returns the first match. Only the first tag
            // byte is compared, so multi-byte tags sharing a first byte collide.
            get
            {
                foreach (TLV tlvInner in InnerObjects)
                {
                    // A null or empty Tag on any child throws here.
                    if (tlvInner.Tag[0] == tag)
                        return tlvInner;
                    else if (tlvInner is CompositeTLV)
                    {
                        TLV tlvFound = ((CompositeTLV)tlvInner)[tag];
                        if (tlvFound != null)
                            return tlvFound;
                    }
                }
                // Null means no match anywhere in the subtree.
                return null;
            }	// get
            set { throw new System.ArgumentException("Cannot set inner tags' values at once"); }	// set
        }	// CompositeTLV this[]

        /// <remarks>
        /// Indexer exposed to return TLV's based on some pattern (path+depth)
        /// May be too restrictive. It requires each child TLV in the hierarchy implement CompositeTLV. Where
        /// for the last child it should implement TLV
        /// </remarks>
        public virtual TLV this[string tag]
        {
            // Dot-separated child indexes, as in CompositeAsn1. There is no bounds check here, so
            // an index past the end throws instead of returning null.
            get
            {
                string[] arrElems = tag.Split('.');
                if (arrElems.Length == 1)
                    return (TLV)InnerObjects[Convert.ToInt32(arrElems[0])];
                else if (arrElems.Length >= 2)
                {
                    string strRest = arrElems[1];
                    for (int i = 2; i < arrElems.Length; i++)
                        strRest += "." + arrElems[i];
                    // Every part except the last must be a CompositeTLV, or the cast throws.
                    CompositeTLV tlvElem = (CompositeTLV)this.InnerObjects[Convert.ToInt32(arrElems[0])];
                    return tlvElem[strRest];
                }

                return null;
            }	// get
            set { throw new System.ArgumentException("Cannot set inner tags' values at once"); }	// set
        }	// CompositeTLV this[]
    }   //===EOF===============================================
}   // namespace LORDELIN.Utilities
