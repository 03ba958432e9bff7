using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Globalization;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// Форма за визуализация на ход на работа
	/// </summary>
	public class FrmInfoEkran : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar pbProgres;
		private System.Windows.Forms.Button bZatvori;
		private System.Windows.Forms.Label lIme;
		private System.Windows.Forms.Label lSlNo;
		private System.Windows.Forms.Label lEgn;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lInfo;
		private System.Windows.Forms.ToolTip ttMessage;
		private System.Windows.Forms.Timer timerIcon;

		// delegat, който ще направи изчисленията, и предаваните параметри
		private Delegate metod;
		private object[] param;

		private bool bCancel;		// true - прекасната е инициирана от "Прекрати"
		private bool bKadri;		// признак: true - показвай данни в лейбълите за кадрите
		private object res;			// върнат резултат

		private Thread workerThread;	// текущ background thread (за единична нишка)

		private int threadCnt;							// брой background thread-ове
		private Thread[] workerThreads;					// background thread-ове
		private BackgroundWorkerMasiv[] bgWorkers;		// background workers
		
		// масив с данни за позиция и вид на колекцията, която се разделя по background нишки
		private RazdelqneSpravkaAttribute razdelqneAttr;

		private bool bMultiThread;						// true - { background threads > 1 }

		private Bitmap bmpInfo = SystemIcons.Information.ToBitmap();
		private Bitmap bmpWarn = SystemIcons.Warning.ToBitmap();

		private delegate void SetToolTipTextCallback(string mes);

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pbProgres = new System.Windows.Forms.ProgressBar();
			this.bZatvori = new System.Windows.Forms.Button();
			this.lIme = new System.Windows.Forms.Label();
			this.lSlNo = new System.Windows.Forms.Label();
			this.lEgn = new System.Windows.Forms.Label();
			this.lInfo = new System.Windows.Forms.Label();
			this.ttMessage = new System.Windows.Forms.ToolTip(this.components);
			this.timerIcon = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(0, 13);
			this.label2.TabIndex = 4;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 140);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(0, 13);
			this.label4.TabIndex = 5;
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 116);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(0, 13);
			this.label3.TabIndex = 7;
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 52);
			this.label1.TabIndex = 0;
			// 
			// pbProgres
			// 
			this.pbProgres.Location = new System.Drawing.Point(12, 172);
			this.pbProgres.Name = "pbProgres";
			this.pbProgres.Size = new System.Drawing.Size(359, 23);
			this.pbProgres.TabIndex = 1;
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(296, 201);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 2;
			this.bZatvori.Text = "Прекъсни";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// lIme
			// 
			this.lIme.Location = new System.Drawing.Point(109, 92);
			this.lIme.Name = "lIme";
			this.lIme.Size = new System.Drawing.Size(262, 13);
			this.lIme.TabIndex = 3;
			this.lIme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lSlNo
			// 
			this.lSlNo.Location = new System.Drawing.Point(109, 140);
			this.lSlNo.Name = "lSlNo";
			this.lSlNo.Size = new System.Drawing.Size(262, 13);
			this.lSlNo.TabIndex = 6;
			this.lSlNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lEgn
			// 
			this.lEgn.Location = new System.Drawing.Point(109, 116);
			this.lEgn.Name = "lEgn";
			this.lEgn.Size = new System.Drawing.Size(262, 13);
			this.lEgn.TabIndex = 8;
			this.lEgn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lInfo
			// 
			this.lInfo.AutoSize = true;
			this.lInfo.Location = new System.Drawing.Point(122, 40);
			this.lInfo.Name = "lInfo";
			this.lInfo.Size = new System.Drawing.Size(138, 13);
			this.lInfo.TabIndex = 9;
			this.lInfo.Text = "Подготовка на данните ...";
			// 
			// ttMessage
			// 
			this.ttMessage.ShowAlways = true;
			// 
			// timerIcon
			// 
			this.timerIcon.Interval = 500;
			this.timerIcon.Tick += new System.EventHandler(this.timerIcon_Tick);
			// 
			// FrmInfoEkran
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(383, 236);
			this.ControlBox = false;
			this.Controls.Add(this.lInfo);
			this.Controls.Add(this.lIme);
			this.Controls.Add(this.lEgn);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lSlNo);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.pbProgres);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmInfoEkran";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Справка";
			this.Load += new System.EventHandler(this.FrmInfoEkran_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmInfoEkran_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// конструктор, при който да не се показва прогрес бар
		/// </summary>
		/// <param name="zaglavie">наименование на заглавната лента</param>
		/// <param name="delegat">делегат с метода, който ще извика</param>
		/// <param name="parametri">масив с предаваните параметри (напр. колекция с id-като на КАДРИ планираните за изчисляване</param>
		public FrmInfoEkran(string zaglavie, Delegate delegat, params object[] parametri)
		{
			InitializeComponent();
			label1.Image = bmpInfo;
			this.Text = zaglavie;
			this.label2.Text = "Име:";
			this.label3.Text = "ЕГН:";
			this.label4.Text = "Сл. номер:";
			param = parametri;
			this.metod = delegat;
			bKadri = true;

			// Only a delegate whose method carries RazdelqneSpravkaAttribute can be split;
			// ParalelnoIzch and BroiNishki must parse as bool and int, or the constructor throws.
			object[] attrs = metod.Method.GetCustomAttributes(typeof(RazdelqneSpravkaAttribute), false);
			if (attrs == null || attrs.Length == 0)
			{
				razdelqneAttr = null;
				this.bMultiThread = false;
				this.threadCnt = 1;
			}
			else
			{
				// има атрибут: позиция в масив от параметри и тип на параметъра
				this.razdelqneAttr = (RazdelqneSpravkaAttribute)attrs[0];

				// свойства: мултипроцесорен - true/false, броя background threads, при мултипроцесорен
				this.bMultiThread = bool.Parse(ZPGlobal.Global.appSettings.configuration.AppSettings.Settings["ParalelnoIzch"].Value);
				this.threadCnt = Int32.Parse(ZPGlobal.Global.appSettings.configuration.AppSettings.Settings["BroiNishki"].Value);
			}
		}

		/// <summary>
		/// конструктор, в който може да се определи дали да се показва обект тип ProgressBar
		/// </summary>
		/// <param name="pokPrBar">true - показва progress bar, false - не показава</param>
		/// <param name="zaglavie">наименование на заглавната лента</param>
		/// <param name="delegat">делегат с метода, който ще извика</param>
		/// <param name="parametri">масив с предаваните параметри (напр. колекция с id-като на КАДРИ планираните за изчисляване</param>
		public FrmInfoEkran(bool pokPrBar, string zaglavie, Delegate delegat, params object[] parametri)
		{
			InitializeComponent();
			label1.Image = SystemIcons.Information.ToBitmap();
			this.Text = zaglavie;
			this.label2.Text = "Име:";
			this.label3.Text = "ЕГН:";
			this.label4.Text = "Сл. номер:";
			param = parametri;
			this.metod = delegat;
			bKadri = true;

			object[] attrs = metod.Method.GetCustomAttributes(typeof(RazdelqneSpravkaAttribute), false);
			if (attrs == null || attrs.Length == 0)
			{
				razdelqneAttr = null;
				this.bMultiThread = false;
				this.threadCnt = 1;
			}
			else
			{
				// има атрибут: позиция в масив от параметри и тип на параметъра
				this.razdelqneAttr = (RazdelqneSpravkaAttribute)attrs[0];

				// свойства: мултипроцесорен - true/false, броя background threads, при мултипроцесорен
				this.bMultiThread = bool.Parse(ZPGlobal.Global.appSettings.configuration.AppSettings.Settings["ParalelnoIzch"].Value);
				this.threadCnt = Int32.Parse(ZPGlobal.Global.appSettings.configuration.AppSettings.Settings["BroiNishki"].Value);
			}

			pbProgres.Visible = pokPrBar;
		}

		/// <summary>
		/// конструктор, в който лейбълите показват[поне три] информационни поля     
		/// </summary>
		/// <param name="zaglavie">наименование на заглавната лента</param>
		/// <param name="delegat">делегат с метода, който ще извика</param>
		/// <param name="parametri">масив с предаваните параметри (напр. колекция с id-като на КАДРИ планираните за изчисляване</param>
		/// <param name="labelText">до 3 заглавия данни за лейбъли LABEL2, ..., LABEL4</param>
		public FrmInfoEkran(string zaglavie, Delegate delegat, object[] parametri,  params string[] labelText)
		{
			InitializeComponent();
			label1.Image = SystemIcons.Information.ToBitmap();
			this.Text = zaglavie;
			param = parametri;

			// Only label2..label4 are addressed by name; extra texts are ignored. bKadri stays
			// false, so progress reports must carry a List<string>.
			for (int i = 0; i < labelText.Length && i < 3; i++)
			{
				this.Controls["label" + (i+2).ToString()].Text = labelText[i];
			}

			this.metod = delegat;
			object[] attrs = metod.Method.GetCustomAttributes(typeof(RazdelqneSpravkaAttribute), false);
			if (attrs == null || attrs.Length == 0)
			{
				razdelqneAttr = null;
				this.bMultiThread = false;
				this.threadCnt = 1;
				return;
			}

			// има атрибут: позиция в масив от параметри и тип на параметъра
			this.razdelqneAttr = (RazdelqneSpravkaAttribute)attrs[0];

			// свойства: мултипроцесорен - true/false, броя background threads, при мултипроцесорен
			this.bMultiThread = bool.Parse(ZPGlobal.Global.appSettings.configuration.AppSettings.Settings["ParalelnoIzch"].Value);
			this.threadCnt = Int32.Parse(ZPGlobal.Global.appSettings.configuration.AppSettings.Settings["BroiNishki"].Value);
		}

		/// <summary>
		/// true - обръщение към свойството показва дали "Прекрати" е бил инициират от бутона
		/// </summary>
		public  bool prekasvane
		{
			get
			{
				return bCancel;
			}
		}

		/// <summary>
		/// Връща текущ background thread (при еднониткова работа)
		/// </summary>
		public Thread thread
		{
			get
			{
				return workerThread;
			}
		}

		/// <summary>
		/// Връща масив background threads при еднониткова и многоонидткова (ако се използва) работа
		/// </summary>
		public Thread[] threads
		{
			get
			{
				return workerThreads;
			}
		}

		/// <summary>
		/// Връща true ако вече е използвана многонишкова работа
		/// </summary>
		public bool multiThread
		{
			get
			{
				return bMultiThread;
			}
		}

		/// <summary>
		/// Връща резултата
		/// With the work split (ParalelnoIzch), an object[] with each worker's result in the order
		/// of its part.
		/// </summary>
		public object resultat
		{
			get
			{
				return res;
			}
		}

		/// <summary>
		/// връща true ако някой от background thread-вете е още активен
		/// </summary>
		public bool raboti 
		{
			get
			{
				// Valid only after Load has created bgWorkers.
				for (int i = 0; i < this.threadCnt; i++)
				{
					if (this.bgWorkers[i].IsBusy)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Връща обект тип ProgressBar
		/// </summary>
		public ProgressBar progressBar
		{
			get
			{
				return pbProgres;
			}
		}

		/// <summary>
		/// Подготовка по зареждане на формата
		/// </summary>
		private void FrmInfoEkran_Load(object sender, EventArgs e)
		{
			// ако е единична нишка
			if (!this.bMultiThread)
			{
				lInfo.Text = "";
				// създава масив background workers
				this.bgWorkers = new BackgroundWorkerMasiv[1];
				this.bgWorkers[0] = new BackgroundWorkerMasiv(this);
				this.bgWorkers[0].parametri = null;
				this.bgWorkers[0].WorkerReportsProgress = true;
				this.bgWorkers[0].WorkerSupportsCancellation = true;
				this.bgWorkers[0].DoWork += new DoWorkEventHandler(bgWorker_DoWork);
				this.bgWorkers[0].RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
				this.bgWorkers[0].ProgressChanged += new ProgressChangedEventHandler(bgWorker_ProgressChanged);
				// създава масив background threads
				this.workerThreads = new Thread[1];
				this.workerThread = workerThreads[0];

				this.bgWorkers[0].parametri = this.param;
				this.bgWorkers[0].RunWorkerAsync();
				// The single-worker path always runs with one worker, whatever BroiNishki says.
				this.threadCnt = 1;
				this.timerIcon.Start();
				return;
			}

			// разделяне на работа по background threads

			lInfo.Text = "Подготовка на данните ...";
			
			// подготвят се данните за работа по background threads
			object[] tmpParam = new object[threadCnt];

			if (this.param[this.razdelqneAttr.paramIx] is KadriPoRedCollection)
			{
				KadriPoRedCollection paramColl = (KadriPoRedCollection)this.param[this.razdelqneAttr.paramIx];
				// threadCnt comes from BroiNishki and must be at least 1 here, or this division
				// throws.
				int part = paramColl.Count / this.threadCnt;
				// Fewer than 10 items or fewer items than workers drops to one worker; tmpParam
				// then stays unused. The Count >= threadCnt test also keeps part at least 1, so
				// the slicing loop always advances.
				if (paramColl.Count < this.threadCnt || paramColl.Count < 10)
				{
					// при малко брой кадри, работи в една нишка
					this.threadCnt = 1;
				}
				else
				{
					int i  = 0;
					// Slices of part items start at 0, part, 2*part…; the bound keeps the last
					// full slice from reaching into the remainder. Example: 23 items, 4 workers:
					// part=5, bound 23-5-3=15, slices start at 0,5,10,15, i ends at 20, and items
					// 20..22 go to the last slice, which gets 8.
					for (; i <= paramColl.Count - part - (paramColl.Count % this.threadCnt); i += part)
					{
						KadriPoRedCollection subParam = new KadriPoRedCollection();
						for (int j = 0; j < part; j++)
						{
							subParam.Dobavi(paramColl[i+j]);
						}
						// завъжда в елемента с поредност ...
						tmpParam[i/part] = subParam; //  ... i/part продължава да нараства -->
					}

					// използва се оставащата == paramColl.Count % this.threadCnt
					for (int j = i; j < paramColl.Count; j++)
					{
						((KadriPoRedCollection)(tmpParam[tmpParam.Length - 1])).Dobavi(paramColl[j]);
					}
				}
			}
			else if (this.param[this.razdelqneAttr.paramIx] is System.Collections.IList)
			{
				System.Collections.IList paramColl = (System.Collections.IList)this.param[this.razdelqneAttr.paramIx];
				int part = paramColl.Count / this.threadCnt;
				if (paramColl.Count < this.threadCnt || paramColl.Count < 10)
				{
					// при малко брой кадри, работи в една нишка
					this.threadCnt = 1;
				}
				else
				{
					int i = 0;
					for (; i <= paramColl.Count - part - (paramColl.Count % this.threadCnt); i += part)
					{
						System.Collections.ArrayList subParam = new System.Collections.ArrayList();
						for (int j = 0; j < part; j++)
						{
							subParam.Add(paramColl[i + j]);
						}
						// завъжда в елемента с поредност ...
						tmpParam[i / part] = subParam; //  ... i/part продължава да нараства -->
					}

					// използва се оставащата == paramColl.Count % this.threadCnt
					for (int j = i; j < paramColl.Count; j++)
					{
						((System.Collections.ArrayList)(tmpParam[tmpParam.Length - 1])).Add(paramColl[j]);
					}
				}
			}

			// Each worker keeps its result in its own place.
			this.res = new object[this.threadCnt];

			// масив threads
			this.workerThreads = new Thread[this.threadCnt];

			// създава threadCnt - на брой background workers
			this.bgWorkers = new BackgroundWorkerMasiv[this.threadCnt];
			for (int i = 0; i < this.threadCnt; i++)
			{
				this.bgWorkers[i] = new BackgroundWorkerMasiv(i, this);

				this.bgWorkers[i].WorkerSupportsCancellation = true;
				// позволява използването на събитието ProgressChanged
				this.bgWorkers[i].WorkerReportsProgress = true;

				// user defined зададените от функцията метод, който се извиква след завършване на операцията
				this.bgWorkers[i].RunWorkerCompleted +=new RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);

				// user defined зададените от функцията метод се вика при извикване на метода   ReportProgress
				this.bgWorkers[i].ProgressChanged += new ProgressChangedEventHandler(this.bgWorker_ProgressChanged);

				// user defined зададените от функцията метод, който се вика при извикване на метода   RunWorkerAsync
				this.bgWorkers[i].DoWork += new DoWorkEventHandler(this.bgWorker_DoWork);
			}


			lInfo.Text = "";

			// стартира всеки background worker с неговите параметри
			for (int i = 0; i < threadCnt; i++)
			{
				// портретира параметрите с изключение на параметъра, съдържащ колекцията, която се обработва по background threads
				object[] parametri = new object[this.param.Length];
				for (int j = 0; j < param.Length; j++)
				{
					// масив от кадри, чиито обработка е разделена по background threads
					if (j == this.razdelqneAttr.paramIx && this.threadCnt > 1)
						parametri[j] = tmpParam[i];
					else
						parametri[j] = param[j];
				}
				this.bgWorkers[i].parametri = parametri;;
				this.bgWorkers[i].RunWorkerAsync();
			}

			this.timerIcon.Start();
		}

		/// <summary>
		/// забранява прекрасване с бутона
		/// </summary>
		public void ZabraniPrekasvane()
		{
			this.bZatvori.Enabled = false;
			this.bZatvori.Visible = false;
		}

		public void DobaviSaobstenie(string mes)
		{
			// Can be called from worker threads; the call is queued to the UI thread without
			// waiting, and each message is appended on a new line.
			if (label1.InvokeRequired)
			{
				SetToolTipTextCallback d = new SetToolTipTextCallback(this.DobaviSaobstenie);

				this.BeginInvoke(d, new object[] { mes });
				return;
			}

			string tmp = ttMessage.GetToolTip(label1);
			// GetToolTip returns an empty string when no tooltip is set.
			if (tmp == "")
			{
				ttMessage.SetToolTip(label1, mes);
			}
			else
			{
				ttMessage.SetToolTip(label1, tmp + "\n" + mes);
			}
		}

		public string Saobsteniq()
		{
			return ttMessage.GetToolTip(label1); 		
		}

		/// <summary>
		/// Прекратява работа на background threads
		/// </summary>
		private void Prekrati()
		{
			for (int i = 0; i < threadCnt; i++)
			{
				// CancelAsync only raises CancellationPending; the called method has to check it
				// and set e.Cancel for Cancelled to arrive as true.
				bgWorkers[i].CancelAsync();
			}
		}

		/// <summary>
		/// Основна работа на background thread-а
		/// </summary>
		private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorkerMasiv thr = (BackgroundWorkerMasiv)sender;

			// прави основни настройки в background thread-а
			Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
			Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
			Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator = "";

			Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator = ".";
			Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator = "";

			Thread.CurrentThread.CurrentCulture.NumberFormat.PercentDecimalSeparator = ".";
			Thread.CurrentThread.CurrentCulture.NumberFormat.PercentGroupSeparator = "";

			Thread.CurrentThread.CurrentUICulture = new CultureInfo("bg-BG");
			Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator = ".";
			Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberGroupSeparator = "";

			Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator = ".";
			Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyGroupSeparator = "";

			Thread.CurrentThread.CurrentUICulture.NumberFormat.PercentDecimalSeparator = ".";
			Thread.CurrentThread.CurrentUICulture.NumberFormat.PercentGroupSeparator = "";

			// Entries of workerThreads are filled only once each worker's DoWork starts, so they
			// stay null until then.
			this.workerThreads[thr.index] = Thread.CurrentThread;
			if (!this.bMultiThread)
				this.workerThread = Thread.CurrentThread;

			if (metod is ZPClasses.SpravkaMetod)
			{
				((ZPClasses.SpravkaMetod)metod).Invoke((BackgroundWorkerMasiv)sender, e, thr.parametri);
			}
			else if (metod is ZPClasses.SpravkaMetodBool)
			{
				// A false result is recorded like a user cancellation, so prekasvane reads true
				// afterwards.
				if (((ZPClasses.SpravkaMetodBool)metod).Invoke((BackgroundWorkerMasiv)sender, e, thr.parametri) == false)
					bCancel = true;
			}
			else if (metod is ZPClasses.SpravkaMetodRes)
			{
				// With the work split, each worker's result goes to its own place in res.
				object r = ((ZPClasses.SpravkaMetodRes)metod).Invoke((BackgroundWorkerMasiv)sender, e, thr.parametri);
				if (this.bMultiThread)
					((object[])res)[thr.index] = r;
				else
					res = r;
			}
		}

		private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// In kadri mode UserState must be a KadarPoRed, otherwise a List<string>. A shorter
			// list leaves the remaining labels unchanged, and an empty one changes none.
			if (bKadri)
			{
				KadarPoRed kad = (KadarPoRed)e.UserState;
				lIme.Text = kad.ime;
				lEgn.Text = kad.EGN;
				lSlNo.Text = kad.kadSlNo;
			}
			else
			{
				List<string> etiketi = (List<string>)e.UserState;
				if (etiketi.Count > 2)
				{
					lIme.Text = etiketi[0];
					lEgn.Text = etiketi[1];
					lSlNo.Text = etiketi[2];
				}
				else if (etiketi.Count == 2)
				{
					lIme.Text = etiketi[0];
					lEgn.Text = etiketi[1];
				}
				else if (etiketi.Count == 1)
				{
					lIme.Text = etiketi[0];
				}
			}
			// The bar keeps its default 0..100 range, so a percentage outside it throws. With
			// several workers the bar shows whichever reported last.
			pbProgres.Value = e.ProgressPercentage;
		}

		private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// при прекасване преминава към завършек
			if (e.Cancelled)
			{
				// bCancel is also set by a false result in DoWork, so it covers both ways of
				// stopping.
				bCancel = true;
			}

			// затваря формата ако нито едно от фоновите background worker-и не работи
			if (!raboti)
				Close();
		}

		// автоматично се вика при натискане на бутона за затваряне на формата
		private void FrmInfoEkran_FormClosing(object sender, FormClosingEventArgs e)
		{
			// при кандел - реално се изпълнява при бутона "Прекрати"
			if (raboti)
			{
				// при reply == Yes -> искането за затваряне се изпълнява (cancel = false) и извиква събитието Form.Closing();  
				if (DialogResult.Yes == MessageBox.Show(this, "Искате ли да прекъснете операцията?", 
					this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) )
				{
					Prekrati();
				}

				e.Cancel = true;
			}
		}

		// icon-a мига при промяна на tooltip-а
		private void timerIcon_Tick(object sender, EventArgs e)
		{
			// Once any message exists, the icon alternates between info and warning every 500 ms;
			// with none it stays info. Constructors that assign a new bitmap get it replaced with
			// bmpInfo on the first tick.
			if (this.label1.Image == this.bmpInfo)
			{
				if (this.ttMessage.GetToolTip(label1) != "")
                this.label1.Image = this.bmpWarn;
			}
			else
			{
				this.label1.Image = this.bmpInfo;
			}
		}
	}
}
