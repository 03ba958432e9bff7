/*
 * Holds one static clipboard object and its runtime type. The setter accepts only objects that
 * implement an interface named IPaste. Any other value, null included, clears tip and keeps the
 * previous object.
 */
using System;

namespace Zaplati.ZPGlobal
{
    public class Clipboard
    {
        public interface IPaste
        {
            Object Paste(Object param);
        }
        
        static private Object obj;
        static private Type csType;
        static public Object obekt
        {
            get { return obj; }
            set 
            { 
                if (value != null)
                {
                    if (value.GetType().GetInterface("IPaste") != null)
                    {
                        obj = value;
                        csType = obj.GetType();
                    }
                    else
                        csType = null;
                }
                else
                    csType = null;
            }
        }
        static public Type tip
        {
            get { return csType; }
        }
    }
}
