namespace DBZaplatiCreate.Properties
{
    /// <summary>
    /// Strongly typed access to the project's resources: the two T-SQL scripts that create
    /// ZWinMainDB and a company database.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("DBZaplatiCreate.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// The script that creates ZWinMainDB.
        /// </summary>
        internal static string DBZaplatiMain
        {
            get { return ResourceManager.GetString("DBZaplatiMain", resourceCulture); }
        }

        /// <summary>
        /// The script that creates a company database; "DBZaplati" stands for its name.
        /// </summary>
        internal static string DBZaplati
        {
            get { return ResourceManager.GetString("DBZaplati", resourceCulture); }
        }
    }
}
