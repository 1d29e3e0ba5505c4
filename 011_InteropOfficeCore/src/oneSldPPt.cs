/*
 * Holds one named item with optional value and solValue strings and a type code that defaults to
 * 1.
 */
using System;

namespace Interop.Office.Core
{
    class OneSldPPt
    {
        internal OneSldPPt(String name)
        {
            this.name = name;
        }

        internal String name = "";
        internal String value = null;
        internal String solValue = null;
        internal Int32 iType = 1;
    }
}
