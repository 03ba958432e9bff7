using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.NoiNap
{
	/// <summary>
	/// Сумите, въведени ръчно към една колона на декларация №6 (FrmD6DopDanni). Добавят се към
	/// изчислените суми на колоната.
	/// </summary>
	[Serializable]
	public class D6DopDanni
	{
		private decimal mDoo, mUpf, mDzpo, mPpf, mZo, mGv, mDod, mDod2;

		public decimal doo { get { return mDoo; } set { mDoo = value; } }
		public decimal upf { get { return mUpf; } set { mUpf = value; } }
		public decimal dzpo { get { return mDzpo; } set { mDzpo = value; } }
		public decimal ppf { get { return mPpf; } set { mPpf = value; } }
		public decimal zo { get { return mZo; } set { mZo = value; } }
		public decimal gv { get { return mGv; } set { mGv = value; } }
		public decimal dod { get { return mDod; } set { mDod = value; } }
		public decimal dod2 { get { return mDod2; } set { mDod2 = value; } }

		public void ResetSumi()
		{
			mDoo = mUpf = mDzpo = mPpf = mZo = mGv = mDod = mDod2 = 0;
		}
	}

	/// <summary>
	/// Една колона на декларация №6: месец, дата и вид на плащането, код корекция и дължимите
	/// суми (изчислени + допълнителни). Изпратените колони се пазят в таблица d6_danni с общите
	/// суми.
	/// </summary>
	[Serializable]
	public class D6Danni : OperaciiDB2
	{
		/// <summary>
		/// Имената на видовете плащане в реда на D6VidPlastane.
		/// </summary>
		public static readonly string[] Plastaniq = new string[] {
			"Аванс",
			"Начислени",
			"Изплатени",
			"Хонорари",
			"Неначислени",
			"Доп. плащане",
			"Преизчислен ДОД",
			"ДОД" };

		private int id;
		private DateTime dMesec = Konstanti.NullDate;
		private DateTime dDataPlastane = Konstanti.NullDate;
		private D6VidPlastane vVidPlastane = D6VidPlastane.Аванс;
		private bool bKorekcii;
		private bool bSamoDopDanni;
		private D6DopDanni csDopDanni = new D6DopDanni();

		/// <summary>
		/// Изчислени суми на колоната.
		/// </summary>
		public decimal doo, upf, dzpo, ppf, zo, gv, dod, dod2;
		/// <summary>
		/// Колоната е за аванс или ДОД от аванс.
		/// </summary>
		public bool otAvans;

		public D6Danni()
		{
		}

		public DateTime mesec { get { return dMesec; } set { dMesec = value; } }
		public DateTime dataPlastane { get { return dDataPlastane; } set { dDataPlastane = value; } }
		public D6VidPlastane vidPlastane { get { return vVidPlastane; } set { vVidPlastane = value; } }
		public bool korekcii { get { return bKorekcii; } set { bKorekcii = value; } }
		public bool samoDopDanni { get { return bSamoDopDanni; } set { bSamoDopDanni = value; } }
		public D6DopDanni dopDanni { get { return csDopDanni; } }

		/// <summary>
		/// Видът плащане като текст от Plastaniq (за таблицата с изпратените данни).
		/// </summary>
		public string vidPlStr
		{
			get { return Plastaniq[(int)vVidPlastane]; }
			set
			{
				int ix = Array.IndexOf(Plastaniq, value);
				if (ix >= 0)
					vVidPlastane = (D6VidPlastane)ix;
			}
		}

		// Общо = изчислени + допълнителни. Записът в общата сума променя изчислената част.
		public decimal obstoDoo { get { return doo + csDopDanni.doo; } set { doo = value - csDopDanni.doo; } }
		public decimal obstoUpf { get { return upf + csDopDanni.upf; } set { upf = value - csDopDanni.upf; } }
		public decimal obstoDzpo { get { return dzpo + csDopDanni.dzpo; } set { dzpo = value - csDopDanni.dzpo; } }
		public decimal obstoPpf { get { return ppf + csDopDanni.ppf; } set { ppf = value - csDopDanni.ppf; } }
		public decimal obstoZo { get { return zo + csDopDanni.zo; } set { zo = value - csDopDanni.zo; } }
		public decimal obstoGV { get { return gv + csDopDanni.gv; } set { gv = value - csDopDanni.gv; } }
		public decimal obstoDod { get { return dod + csDopDanni.dod; } set { dod = value - csDopDanni.dod; } }
		public decimal obstoDod2 { get { return dod2 + csDopDanni.dod2; } set { dod2 = value - csDopDanni.dod2; } }

		/// <summary>
		/// Колоната няма нито една сума.
		/// </summary>
		public bool Nuleva()
		{
			return obstoDoo == 0 && obstoUpf == 0 && obstoDzpo == 0 && obstoPpf == 0 && obstoZo == 0 &&
				obstoGV == 0 && obstoDod == 0 && obstoDod2 == 0;
		}

		/// <summary>
		/// Кодът за вид плащане във файла за НАП.
		/// </summary>
		public int KodPlastaneNAP()
		{
			switch (vVidPlastane)
			{
				case D6VidPlastane.Аванс:
					return 1;
				case D6VidPlastane.Изплатени:
					return 2;
				case D6VidPlastane.Доп_плащане:
					return 3;
				case D6VidPlastane.Хонорари:
					return 4;
				case D6VidPlastane.Начислени:
					return 5;
				case D6VidPlastane.Неначислени:
					return 6;
				case D6VidPlastane.ДОД:
					return 8;
				default: // Преизчислен_ДОД
					return 9;
			}
		}

		private static D6Danni Sabirane(D6Danni a, D6Danni b, int znak)
		{
			D6Danni r = new D6Danni();
			r.id = a.id;
			r.dMesec = a.dMesec;
			r.dDataPlastane = a.dDataPlastane;
			r.vVidPlastane = a.vVidPlastane;
			r.bKorekcii = a.bKorekcii;
			r.bSamoDopDanni = a.bSamoDopDanni;
			r.otAvans = a.otAvans;
			r.doo = a.doo + znak * b.doo;
			r.upf = a.upf + znak * b.upf;
			r.dzpo = a.dzpo + znak * b.dzpo;
			r.ppf = a.ppf + znak * b.ppf;
			r.zo = a.zo + znak * b.zo;
			r.gv = a.gv + znak * b.gv;
			r.dod = a.dod + znak * b.dod;
			r.dod2 = a.dod2 + znak * b.dod2;
			r.csDopDanni.doo = a.csDopDanni.doo + znak * b.csDopDanni.doo;
			r.csDopDanni.upf = a.csDopDanni.upf + znak * b.csDopDanni.upf;
			r.csDopDanni.dzpo = a.csDopDanni.dzpo + znak * b.csDopDanni.dzpo;
			r.csDopDanni.ppf = a.csDopDanni.ppf + znak * b.csDopDanni.ppf;
			r.csDopDanni.zo = a.csDopDanni.zo + znak * b.csDopDanni.zo;
			r.csDopDanni.gv = a.csDopDanni.gv + znak * b.csDopDanni.gv;
			r.csDopDanni.dod = a.csDopDanni.dod + znak * b.csDopDanni.dod;
			r.csDopDanni.dod2 = a.csDopDanni.dod2 + znak * b.csDopDanni.dod2;
			return r;
		}

		/// <summary>
		/// Сумите на b се прибавят към колоната a; месецът, датата, видът и кодът корекция са на a.
		/// </summary>
		public static D6Danni operator +(D6Danni a, D6Danni b)
		{
			return Sabirane(a, b, 1);
		}

		/// <summary>
		/// Сумите на b се изваждат от колоната a; месецът, датата, видът и кодът корекция са на a.
		/// </summary>
		public static D6Danni operator -(D6Danni a, D6Danni b)
		{
			return Sabirane(a, b, -1);
		}

		private static decimal Kr(decimal d)
		{
			return Math.Round(d, 2, MidpointRounding.AwayFromZero);
		}

		private static List<D6Danni> Chetene(SqlCommand cmd)
		{
			List<D6Danni> lst = new List<D6Danni>();
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			cmd.Connection = conn;
			cmd.CommandText = "select d6d_id, d6d_mesec, d6d_data_plastane, d6d_vid_plastane, d6d_korekcii, d6d_obsto_doo, d6d_obsto_upf, d6d_obsto_dzpo, d6d_obsto_ppf, d6d_obsto_zo, d6d_obsto_gv, d6d_obsto_dod, d6d_obsto_dod2 from d6_danni " + cmd.CommandText;
			try
			{
				conn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				while (rdr.Read())
				{
					D6Danni d = new D6Danni();
					d.id = (int)rdr[0];
					d.dMesec = (DateTime)rdr[1];
					d.dDataPlastane = (DateTime)rdr[2];
					d.vVidPlastane = (D6VidPlastane)(int)rdr[3];
					d.bKorekcii = (int)rdr[4] != 0;
					d.doo = (decimal)rdr[5];
					d.upf = (decimal)rdr[6];
					d.dzpo = (decimal)rdr[7];
					d.ppf = (decimal)rdr[8];
					d.zo = (decimal)rdr[9];
					d.gv = (decimal)rdr[10];
					d.dod = (decimal)rdr[11];
					d.dod2 = (decimal)rdr[12];
					lst.Add(d);
				}
				rdr.Close();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "D6Danni", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
			return lst;
		}

		/// <summary>
		/// Изпратените колони за месеца, подредени по дата на плащане.
		/// </summary>
		public static List<D6Danni> DanniZaMesec(DateTime mes)
		{
			SqlCommand cmd = new SqlCommand("where d6d_mesec = @mes order by d6d_data_plastane, d6d_id");
			cmd.Parameters.AddWithValue("@mes", mes);
			return Chetene(cmd);
		}

		/// <summary>
		/// Изпратените колони с вид ДОД, платени в месеца на mes, подредени по код корекция.
		/// </summary>
		public static List<D6Danni> DanniDodPlatenVMesec(DateTime mes)
		{
			DateTime ot = new DateTime(mes.Year, mes.Month, 1);
			SqlCommand cmd = new SqlCommand("where d6d_vid_plastane = @vid and d6d_data_plastane >= @ot and d6d_data_plastane < @do order by d6d_korekcii, d6d_data_plastane, d6d_id");
			cmd.Parameters.AddWithValue("@vid", (int)D6VidPlastane.ДОД);
			cmd.Parameters.AddWithValue("@ot", ot);
			cmd.Parameters.AddWithValue("@do", ot.AddMonths(1));
			return Chetene(cmd);
		}

		private bool Izpalni(SqlCommand cmd, bool nov)
		{
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			cmd.Connection = conn;
			cmd.Parameters.AddWithValue("@id", id);
			cmd.Parameters.AddWithValue("@mesec", dMesec);
			cmd.Parameters.AddWithValue("@data", dDataPlastane);
			cmd.Parameters.AddWithValue("@vid", (int)vVidPlastane);
			cmd.Parameters.AddWithValue("@kor", bKorekcii ? 1 : 0);
			cmd.Parameters.AddWithValue("@doo", Kr(obstoDoo));
			cmd.Parameters.AddWithValue("@upf", Kr(obstoUpf));
			cmd.Parameters.AddWithValue("@dzpo", Kr(obstoDzpo));
			cmd.Parameters.AddWithValue("@ppf", Kr(obstoPpf));
			cmd.Parameters.AddWithValue("@zo", Kr(obstoZo));
			cmd.Parameters.AddWithValue("@gv", Kr(obstoGV));
			cmd.Parameters.AddWithValue("@dod", Kr(obstoDod));
			cmd.Parameters.AddWithValue("@dod2", Kr(obstoDod2));
			try
			{
				conn.Open();
				if (nov)
					id = Convert.ToInt32(cmd.ExecuteScalar());
				else
					cmd.ExecuteNonQuery();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "D6Danni", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				conn.Close();
			}
			return true;
		}

		#region OperaciiDB2 Members

		/// <summary>
		/// Записва колоната; вече записана колона (прочетена от таблицата) се обновява.
		/// </summary>
		public bool DobaviDB()
		{
			if (id != 0)
				return ObnoviDB();
			return Izpalni(new SqlCommand("insert into d6_danni (d6d_mesec, d6d_data_plastane, d6d_vid_plastane, d6d_korekcii, d6d_obsto_doo, d6d_obsto_upf, d6d_obsto_dzpo, d6d_obsto_ppf, d6d_obsto_zo, d6d_obsto_gv, d6d_obsto_dod, d6d_obsto_dod2) " +
				"values (@mesec, @data, @vid, @kor, @doo, @upf, @dzpo, @ppf, @zo, @gv, @dod, @dod2); select cast(scope_identity() as int)"), true);
		}

		/// <summary>
		/// Записва промените на колоната; колона, която още не е записана (нов ред в таблицата),
		/// се добавя.
		/// </summary>
		public bool ObnoviDB()
		{
			if (id == 0)
				return DobaviDB();
			return Izpalni(new SqlCommand("update d6_danni set d6d_mesec = @mesec, d6d_data_plastane = @data, d6d_vid_plastane = @vid, d6d_korekcii = @kor, d6d_obsto_doo = @doo, d6d_obsto_upf = @upf, d6d_obsto_dzpo = @dzpo, " +
				"d6d_obsto_ppf = @ppf, d6d_obsto_zo = @zo, d6d_obsto_gv = @gv, d6d_obsto_dod = @dod, d6d_obsto_dod2 = @dod2 where d6d_id = @id"), false);
		}

		public bool IztriiDB()
		{
			if (id == 0)
				return true;
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand("delete from d6_danni where d6d_id = @id", conn);
			cmd.Parameters.AddWithValue("@id", id);
			try
			{
				conn.Open();
				cmd.ExecuteNonQuery();
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "D6Danni", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				conn.Close();
			}
			id = 0;
			return true;
		}

		#endregion
	}
}
