using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;
using Zaplati.Pechat;

namespace System.Runtime.CompilerServices
{
    /// <summary>C# 9's module initializer, which .NET Framework 4.8 does not declare (Mono runs it).</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Zaplati.Tests.PechatTests
{
    /// <summary>
    /// A printer for the printing tests: a CUPS scheduler of its own (Debian's cups-daemon) on a socket in a
    /// temporary folder, with one PostScript printer, ZaplatiPS, whose device is a file. Mono's System.Drawing
    /// finds it through CUPS_SERVER, and what the program prints lands in <see cref="OutputFile"/>.
    /// The scheduler ends with the test process however that ends: a shell that holds the process' pipe as its
    /// input stops it when the pipe closes.
    /// </summary>
    public sealed class CupsPrinter : IDisposable
    {
        public const string Name = "ZaplatiPS";

        readonly Process cupsd;
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "zaplati-cups-" + Process.GetCurrentProcess().Id);
        public readonly string OutputFile;

        public CupsPrinter()
        {
            if (!File.Exists("/usr/sbin/cupsd"))
                throw new InvalidOperationException("the printing tests need CUPS' scheduler: apt-get install -y cups-daemon");

            RemoveLeftOvers();
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
            foreach (string d in new[] { "ppd", "spool", "cache", "state", "tmp", "log", "out" })
                Directory.CreateDirectory(Path.Combine(Folder, d));
            OutputFile = Path.Combine(Folder, "out", "print.ps");
            string socket = Path.Combine(Folder, "cups.sock");
            string filter = Path.Combine(Folder, "passthru");

            File.WriteAllText(Path.Combine(Folder, "cupsd.conf"),
                "LogLevel warn\nListen " + socket + "\nBrowsing No\nWebInterface No\nDefaultAuthType None\n" +
                "<Location />\n  Order allow,deny\n  Allow all\n</Location>\n");
            File.WriteAllText(Path.Combine(Folder, "cups-files.conf"),
                "FileDevice Yes\nServerRoot " + Folder + "\nRequestRoot " + Folder + "/spool\nCacheDir " + Folder + "/cache\n" +
                "StateDir " + Folder + "/state\nTempDir " + Folder + "/tmp\nErrorLog " + Folder + "/log/error_log\n" +
                "AccessLog " + Folder + "/log/access_log\nPageLog " + Folder + "/log/page_log\n" +
                "ServerBin /usr/lib/cups\nDataDir /usr/share/cups\nFatalErrors none\n");
            File.WriteAllText(Path.Combine(Folder, "printers.conf"),
                "<DefaultPrinter " + Name + ">\nInfo PostScript to file\nDeviceURI file://" + OutputFile + "\n" +
                "State Idle\nAccepting Yes\nShared No\n</DefaultPrinter>\n");
            // The PPD gives Mono the paper (A4) and the resolution; the filter hands the PostScript to the file.
            File.WriteAllText(Path.Combine(Folder, "ppd", Name + ".ppd"),
                "*PPD-Adobe: \"4.3\"\n*FormatVersion: \"4.3\"\n*FileVersion: \"1.0\"\n*LanguageVersion: English\n" +
                "*LanguageEncoding: ISOLatin1\n*PCFileName: \"ZPPS.PPD\"\n*Manufacturer: \"Generic\"\n" +
                "*Product: \"(PostScript to file)\"\n*ModelName: \"PostScript to file\"\n*ShortNickName: \"PostScript to file\"\n" +
                "*NickName: \"PostScript to file\"\n*PSVersion: \"(3010.000) 0\"\n*LanguageLevel: \"3\"\n*ColorDevice: False\n" +
                "*DefaultColorSpace: Gray\n*FileSystem: False\n*Throughput: \"1\"\n*LandscapeOrientation: Plus90\n" +
                "*TTRasterizer: Type42\n*cupsFilter: \"application/postscript 0 " + filter + "\"\n" +
                "*OpenUI *PageSize/Page Size: PickOne\n*OrderDependency: 10 AnySetup *PageSize\n*DefaultPageSize: A4\n" +
                "*PageSize A4/A4: \"<</PageSize[595 842]>>setpagedevice\"\n*CloseUI: *PageSize\n" +
                "*OpenUI *PageRegion/Page Region: PickOne\n*OrderDependency: 10 AnySetup *PageRegion\n*DefaultPageRegion: A4\n" +
                "*PageRegion A4/A4: \"<</PageSize[595 842]>>setpagedevice\"\n*CloseUI: *PageRegion\n" +
                "*DefaultImageableArea: A4\n*ImageableArea A4/A4: \"18 18 577 824\"\n*DefaultPaperDimension: A4\n" +
                "*PaperDimension A4/A4: \"595 842\"\n*OpenUI *Resolution/Resolution: PickOne\n" +
                "*OrderDependency: 10 AnySetup *Resolution\n*DefaultResolution: 300dpi\n" +
                "*Resolution 300dpi/300 DPI: \"<</HWResolution[300 300]>>setpagedevice\"\n*CloseUI: *Resolution\n" +
                "*DefaultFont: Courier\n*Font Courier: Standard \"(002.004S)\" Standard ROM\n");
            File.WriteAllText(filter, "#!/bin/sh\nexec cat \"${6:--}\"\n");
            Process.Start("chmod", "755 " + filter).WaitForExit();

            File.WriteAllText(Path.Combine(Folder, "cupsd.sh"),
                "/usr/sbin/cupsd -f -c \"$1/cupsd.conf\" -s \"$1/cups-files.conf\" &\necho $! >\"$1/cupsd.pid\"\nread x\nkill $!\nwait $!\n");
            cupsd = Process.Start(new ProcessStartInfo("/bin/sh", Path.Combine(Folder, "cupsd.sh") + " " + Folder)
            { UseShellExecute = false, RedirectStandardInput = true });
            // The socket is there before the scheduler answers; the printer is ready once CUPS lists it.
            for (int i = 0; i < 100 && !PrintSettings.IsPrinterValid(Name); i++)
                Thread.Sleep(100);
            if (!PrintSettings.IsPrinterValid(Name))
                throw new InvalidOperationException("cupsd did not start; see " + Folder + "/log/error_log");
        }

        /// <summary>
        /// libcups reads CUPS_SERVER once in each thread and keeps it, so the tests' threads are pointed at the
        /// printer's socket before any of them asks CUPS (an earlier test's FrmDocument or MainForm does).
        /// </summary>
        [ModuleInitializer]
        internal static void PointCupsAtThePrinter()
        {
            Environment.SetEnvironmentVariable("CUPS_SERVER", Path.Combine(Folder, "cups.sock"));
        }

        /// <summary>
        /// The scheduler and folder of an earlier test run whose process ended without cleaning up.
        /// </summary>
        static void RemoveLeftOvers()
        {
            foreach (string dir in Directory.GetDirectories(Path.GetTempPath(), "zaplati-cups-*"))
            {
                int owner;
                if (!int.TryParse(Path.GetFileName(dir).Substring("zaplati-cups-".Length), out owner) || Alive(owner))
                    continue;
                int pid;
                string pidFile = Path.Combine(dir, "cupsd.pid");
                if (File.Exists(pidFile) && int.TryParse(File.ReadAllText(pidFile), out pid) && Alive(pid))
                    try
                    {
                        Process p = Process.GetProcessById(pid);
                        if (p.ProcessName == "cupsd")
                            p.Kill();
                    }
                    catch (InvalidOperationException) { }
                    catch (ArgumentException) { }
                try { Directory.Delete(dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
            }
        }

        static bool Alive(int pid)
        {
            try { return !Process.GetProcessById(pid).HasExited; }
            catch (ArgumentException) { return false; }
            catch (InvalidOperationException) { return false; }
        }

        /// <summary>
        /// Waits for the printed file and returns its text; the file is taken away for the next job.
        /// </summary>
        public string TakePrinted()
        {
            for (int i = 0; i < 300; i++)
            {
                if (File.Exists(OutputFile))
                {
                    string text = File.ReadAllText(OutputFile);
                    if (text.TrimEnd().EndsWith("%%EOF"))
                    {
                        File.Delete(OutputFile);
                        return text;
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("nothing was printed to " + OutputFile);
        }

        public void Dispose()
        {
            cupsd.StandardInput.Close();
            cupsd.WaitForExit();
            try { Directory.Delete(Folder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    [CollectionDefinition("Pechat")]
    public class PechatCollection : ICollectionFixture<CupsPrinter> { }
}
