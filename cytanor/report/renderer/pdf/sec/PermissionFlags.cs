namespace cytanor.report.renderer.pdf.sec {
    public class PermissionFlags: java.lang.Object
    {


        //================================================================================
        // Methods
        //================================================================================

        /// <summary>Builds the pdf permission flags. Each true argument sets one permission bit.</summary>
        /// <param name="b1">sets the bit with value 4.</param>
        /// <param name="b2">sets the bit with value 16.</param>
        /// <param name="b3">sets the bit with value 2048.</param>
        /// <param name="b4">sets the bit with value 512.</param>
        /// <param name="b5">sets the bit with value 8.</param>
        /// <param name="b6">sets the bit with value 32.</param>
        /// <param name="b7">sets the bit with value 256.</param>
        /// <param name="b8">sets the bit with value 1024.</param>
        /// <returns>the permission flags.</returns>
        public static int GetPermissionFlags(bool b1, bool b2, bool b3, bool b4, bool b5, bool b6, bool b7, bool b8) {
            int num1 = b1 ? 1 : 0;
            int num2 = b2 ? 1 : 0;
            int num3 = b3 ? 1 : 0;
            int num4 = b4 ? 1 : 0;
            int num5 = b5 ? 1 : 0;
            int num6 = b6 ? 1 : 0;
            int num7 = b7 ? 1 : 0;
            int num8 = b8 ? 1 : 0;
            // Base value -3904 has bits 64, 128 and every bit from 4096 up set. Bits 1, 2 and the
            // eight permission bits are clear.
            int p = -3904;
            // Each permission bit is disjoint from the base value, so setting all eight adds 3900
            // and gives -4. With none set the result stays -3904.
            if (num1 != 0)
                p |= 4;
            if (num2 != 0)
                p |= 16;
            if (num3 != 0)
                p |= 2048;
            if (num4 != 0)
                p |= 512;
            if (num5 != 0)
                p |= 8;
            if (num6 != 0)
                p |= 32;
            if (num7 != 0)
                p |= 256;
            if (num8 != 0)
                p |= 1024;
            return p;
        }
    }
}
