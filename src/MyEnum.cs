namespace ERP
{
    public class MyEnum
    {
        /// <summary>
        /// Each size's value is the longest side, in pixels, that a picture is scaled down to.
        /// </summary>
        public enum ImageSize
        {
            High = 1280
        }

        public enum LT_Activity_Options
        {
            visit_report
        }
    }
}
