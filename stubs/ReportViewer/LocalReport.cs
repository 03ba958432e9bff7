// Stands in for Microsoft.Reporting.WinForms.LocalReport, ReportDataSource and
// ReportDataSourceCollection: a local report is an .rdlc definition embedded in an assembly, filled
// from the data sources bound to it by the dataset's name.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        public ReportDataSource()
        {
        }

        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        /// <summary>A BindingSource, a list, a DataTable or any IEnumerable of items.</summary>
        public object Value { get; set; }

        internal IEnumerable Items
        {
            get
            {
                if (Value is DataTable) return ((DataTable)Value).DefaultView;
                if (Value is IEnumerable) return (IEnumerable)Value;
                if (Value == null) return new object[0];
                return new object[] { Value };
            }
        }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        public ReportDataSource this[string name]
        {
            get
            {
                foreach (ReportDataSource ds in this)
                    if (string.Compare(ds.Name, name, StringComparison.OrdinalIgnoreCase) == 0) return ds;
                return null;
            }
        }
    }

    public class LocalReport
    {
        private readonly ReportDataSourceCollection dataSources = new ReportDataSourceCollection();
        private string embeddedResource;
        private Assembly resourceAssembly;

        public ReportDataSourceCollection DataSources { get { return dataSources; } }

        /// <summary>The manifest name of the .rdlc, looked up in the assembly that sets it.</summary>
        public string ReportEmbeddedResource
        {
            get { return embeddedResource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                embeddedResource = value;
                resourceAssembly = Assembly.GetCallingAssembly();
            }
        }

        /// <summary>A report file on disk, used when no embedded resource is named.</summary>
        public string ReportPath { get; set; }

        internal Stream OpenDefinition()
        {
            if (!string.IsNullOrEmpty(embeddedResource))
            {
                Stream s = resourceAssembly == null ? null : resourceAssembly.GetManifestResourceStream(embeddedResource);
                if (s == null)
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        if (a.IsDynamic) continue;
                        s = a.GetManifestResourceStream(embeddedResource);
                        if (s != null) break;
                    }
                if (s == null)
                    throw new InvalidOperationException("The report definition '" + embeddedResource + "' has not been found.");
                return s;
            }
            if (!string.IsNullOrEmpty(ReportPath)) return File.OpenRead(ReportPath);
            throw new InvalidOperationException("The report definition for report 'main' has not been specified.");
        }

        internal RdlcReport Render()
        {
            using (Stream s = OpenDefinition())
                return RdlcReport.Render(s, dataSources);
        }
    }
}
