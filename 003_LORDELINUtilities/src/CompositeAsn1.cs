using System;
using System.Collections;
using LORDELIN.Utilities;

namespace LORDELIN.Utilities
{
    //---------------------------------------------------------------------------------
    /// <summary>
    /// This class is used to represent a composite ASN object. A composite ASN object contains a list of Asn1 objects
    /// nested within. 
    /// <para>Use this class when you suspect that the value of the class is actually built up of a list of Asn1 objects.</para>
    /// <para>NOTE: Once you impose such a structure, you need to re-compute the Length of the outer class. </para>
    /// To do this, there are two ways:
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
    /// </summary>
    public class CompositeAsn1 : Asn1
    {
        /// <summary>
        /// Children are held in insertion order, and that order is the byte order of Value.
        /// </summary>
        public IList InnerObjects = new ArrayList();

        /// <summary>
        /// Overloading the Value property inside the base class. This is done in order for us to be able to retreieve the Asn objects nested inside this class
        /// represented as an array of bytes.
        /// </summary>
        public override byte[] Value
        {
            get
            {
                // Concatenates the Value bytes of each child in list order. An empty list yields
                // an empty array, and a null child value throws.
                int iLen = InnerObjects.Count;

                // setupt the array that will hold the Tag, Length and Value for all internal objects.
                byte[][] retVal = new byte[iLen][];

                // Two passes: the first sums the sizes so the result can be allocated once, and
                // the second copies. Children that are composites are rebuilt on each call.
                int i = 0;
                int iSize = 0;

                // for each Asn object inside, get the value in the form of byte array and extract its size
                for (i = 0; i < iLen; i++)
                {
                    Asn1 cur = (Asn1)InnerObjects[i];
                    retVal[i] = cur.Value;
                    iSize += retVal[i].Length;
                }

                // now copy each one of them [byte array] into the overall array [composite array]
                byte[] compArray = new byte[iSize];

                int iOffset = 0;
                for (i = 0; i < iLen; i++)
                {
                    Array.Copy(retVal[i], 0, compArray, iOffset, retVal[i].Length);
                    iOffset += retVal[i].Length;
                }

                return compArray;
            }	// get
            // Content can change only through InnerObjects, so Value always matches the children.
            set { throw new System.ArgumentException("Cannot set CompositeAsn1.Value. Only allow increments to InnerObjects."); }	// set
        }	// CompositeAsn1.Value

        /// <summary>
        /// Indexer exposed to return an innerobject based on some pattern (path+depth).
        /// </summary>
        public virtual Asn1 this[string path]
        {
            // The path is dot-separated child indexes. For "2.0", child 2 is taken and "0" is
            // looked up inside it.
            get
            {
                string[] arrElems = path.Split('.');
                if (arrElems.Length == 1)
                {
                    // Returns null past the end. A non-numeric part throws from Convert.ToInt32,
                    // and a negative index throws from the list.
                    if (Convert.ToInt32(arrElems[0]) >= this.InnerObjects.Count)
                        return null;
                    return (Asn1)InnerObjects[Convert.ToInt32(arrElems[0])];
                }
                else if (arrElems.Length >= 2)
                {
                    if (Convert.ToInt32(arrElems[0]) >= this.InnerObjects.Count)
                        return null;

                    // Joins the remaining parts back into a path for the recursive call.
                    string strRest = arrElems[1];
                    for (int i = 2; i < arrElems.Length; i++)
                        strRest += "." + arrElems[i];
                    // Every part except the last must be a CompositeAsn1, or the cast throws.
                    CompositeAsn1 caElem = (CompositeAsn1)this.InnerObjects[Convert.ToInt32(arrElems[0])];
                    return caElem[strRest];
                }

                return null;
            }	// get
        }	// CompositeAsn1 this[]
    }   //===EOF================================================================================
}
