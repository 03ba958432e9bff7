/*
 * Declares three delegate shapes for work run with a BackgroundWorkerMasiv and its
 * DoWorkEventArgs, each taking any number of extra arguments; they differ only in returning bool,
 * nothing or an object.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    public delegate bool SpravkaMetodBool(BackgroundWorkerMasiv worker,
                                    DoWorkEventArgs e, params object[] parametri);

    public delegate void SpravkaMetod(BackgroundWorkerMasiv worker,
                                    DoWorkEventArgs e, params object[] parametri);

    public delegate object SpravkaMetodRes(BackgroundWorkerMasiv worker,
                                    DoWorkEventArgs e, params object[] parametri);
        
}
