namespace Zaplati.ZPGlobal
{
    public partial class AdmEdiniciArrays
    {
        /// <summary>
        /// Static tables shared program-wide, filled by the static constructor in AdmEdiniciArrays.Data.cs.
        /// </summary>
        public static string[] oblastiArray;
        public static string[,] obstiniArray;
        public static string[,] nasmArray;
        public static string[,] raioniArray;

		/// <summary>
		/// Empty constructor; instances carry no state of their own.
		/// </summary>
		public AdmEdiniciArrays()
		{
		}
    }
}
