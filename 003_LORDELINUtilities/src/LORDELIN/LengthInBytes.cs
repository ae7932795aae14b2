/*
 * Attribute that carries a byte size, set through its Size property.
 */
using System;

namespace LORDELIN
{
    public class LengthInBytes : Attribute
    {
        public int Size
        {
            get; set; 
        }
    }
}
