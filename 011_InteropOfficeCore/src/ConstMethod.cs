namespace Interop.Office.Core
{
    /// <summary>Constant tables of the forms.</summary>
    internal class ConstMethod
    {
        /// <summary>
        /// Flat keys (GB/T 1095-2003): shaft diameter over dmin up to dmax (the first row from
        /// dmin on), key width b, keyway depth t; all in mm.
        /// </summary>
        private static readonly float[,] keys =
        {
            { 6, 8, 2, 1.2f }, { 8, 10, 3, 1.8f }, { 10, 12, 4, 2.5f }, { 12, 17, 5, 3.0f }, { 17, 22, 6, 3.5f },
            { 22, 30, 8, 4.0f }, { 30, 38, 10, 5.0f }, { 38, 44, 12, 5.0f }, { 44, 50, 14, 5.5f }, { 50, 58, 16, 6.0f },
            { 58, 65, 18, 7.0f }, { 65, 75, 20, 7.5f }, { 75, 85, 22, 9.0f }, { 85, 95, 25, 9.0f }, { 95, 110, 28, 10.0f },
            { 110, 130, 32, 11.0f }, { 130, 150, 36, 12.0f }, { 150, 170, 40, 13.0f }, { 170, 200, 45, 15.0f },
            { 200, 230, 50, 17.0f }, { 230, 260, 56, 20.0f }, { 260, 290, 63, 20.0f }, { 290, 330, 70, 22.0f },
            { 330, 380, 80, 25.0f }, { 380, 440, 90, 28.0f }, { 440, 500, 100, 31.0f },
        };

        /// <summary>{ key width b, keyway depth t } for the bore diameter, or { 0, 0 } out of range.</summary>
        internal float[] getKeyValue(float boreDia)
        {
            for (int i = 0; i < keys.GetLength(0); i++)
            {
                if ((boreDia > keys[i, 0] || (i == 0 && boreDia == keys[i, 0])) && boreDia <= keys[i, 1])
                    return new float[] { keys[i, 2], keys[i, 3] };
            }
            return new float[] { 0, 0 };
        }
    }
}
