/*
 * Converts, combines and compares field values according to their TipDanni kind. The ref
 * ParseStoinost validates text and rewrites it into a canonical form. The other overload returns
 * the typed value or null. SborPoleta merges two values of one field, and ProverkaUslovie
 * evaluates a comparison operator; its стаж branch uses the first overload to normalise both
 * sides. Numbers accept a comma or a dot through the invariant culture. стаж values are three or
 * four numbers, held as g, m, d and an optional h.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPLichenSastav
{
	//====================================
	public class TipDanniServiz
	{
		//============ ****** ==========
		public TipDanniServiz()
		{
		}

		//======================================
		public static bool ParseStoinost(ref String val, TipDanni eTip){
			// Returns whether val is valid for eTip and rewrites val for numbers, dates and стаж.
			// маска and текст always pass unchanged, and any unlisted kind fails.
			switch(eTip){
				case TipDanni.десетичен:
				case TipDanni.сума:
				case TipDanni.процент:
					decimal dec = 0;
					// A comma is replaced by a dot before parsing, so "12,5" becomes 12.5 as a
					// сума and is stored back as "12.50". The parse uses the invariant
					// culture.
					if(Decimal.TryParse(val.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out dec)){
						// сума is rounded to two decimal places and процент to three, while
						// десетичен keeps the digits as parsed.
						if(eTip == TipDanni.сума)
							val = dec.ToString("0.00");
						else if(eTip == TipDanni.процент)
							val = dec.ToString("0.000");
						else
              val = dec.ToString();
						return true;
					}
					else
						return false;
				case TipDanni.маска:
				case TipDanni.текст:
					return true;
				case TipDanni.код:
				case TipDanni.целочислен:
					int cislo = 0;
					// Whole numbers within Int32 range pass, and val is left exactly as typed.
					if(Int32.TryParse(val, out cislo))
						return true;
					else
						return false;
				case TipDanni.дата:
          // An empty date is valid and stays empty. A parsed date equal to any of the three
          // Konstanti dates is also emptied, and any other date is rewritten as dd.MM.yyyy
          // followed by г. Parsing here uses the current culture.
          if (val == "") return true;
					DateTime dt = DateTime.Today;
					if (DateTime.TryParse(val, out dt)) {
              if (dt == Konstanti.EndDate || dt == Konstanti.NullDateNazUvo || dt == Konstanti.NullDate)
                  val = "";
              else
                val = dt.ToString("dd.MM.yyyyг.");
						  return true;
					}
          else
						return false;
				case TipDanni.стаж:
          // An empty value becomes the all-zero form.
          if (val == "") {
            val = "00г00м00д";
            return true;
          }
					// Any of these characters splits the value and empty parts are dropped, so
					// "5г3м12д" gives "5", "3" and "12".
					string[] par = val.Split(new char[] { ' ', ',', '.', '-', ':', ';', '/', 'г', 'м', 'д', 'ч' }, StringSplitOptions.RemoveEmptyEntries);
					int d=0, m=0, g=0, h=0;
					if(par.Length == 3 || par.Length == 4){
						if(Int32.TryParse(par[0], out g) && Int32.TryParse(par[1], out m) && Int32.TryParse(par[2], out d)){
							if(par.Length != 4 || Int32.TryParse(par[3], out h)){
								// d must be 0 to 31, m 0 to 12 and h 0 to 8; g is not
								// range-checked. A minus sign is a separator, so no part can be
								// negative.
								if(d >= 0 && d <= 31 && m >= 0 && m <= 12 && h >= 0 && h <= 8){
										// E.g. "5 3 12 4" gives "05г03м12д04ч"; a g above 99 keeps
										// all its digits.
										val = g.ToString("00")+"г"+m.ToString("00")+"м"+d.ToString("00")+"д";
										if(par.Length == 4)
											val += h.ToString("00") + "ч";
										return true;
								}
							}
						}
					}
					return false;
				default:
					return false;
			}
		}

		//======================================
		public static Object ParseStoinost(TipDanni eTip, String val){
			// Returns the typed value (decimal, int, DateTime or the normalised стаж string), or
			// null when val does not parse; маска and текст return val unchanged.
			switch(eTip){
				case TipDanni.десетичен:
				case TipDanni.сума:
				case TipDanni.процент:
					decimal dec = 0;
					if(Decimal.TryParse(val.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out dec))
						return dec;
					else
						return null;
				case TipDanni.маска:
				case TipDanni.текст:
					return val;
				case TipDanni.код:
				case TipDanni.целочислен:
					int cislo = 0;
					if(Int32.TryParse(val, out cislo))
						return cislo;
					else
						return null;
				case TipDanni.дата:
          // An empty date gives Konstanti.NullDate rather than null. Other text is read with bg-BG
          // date formats, unlike the current-culture parse in the first overload.
          if (val == "") return Konstanti.NullDate;
					DateTimeFormatInfo defFormat = new System.Globalization.CultureInfo("bg-BG").DateTimeFormat;
					DateTime dt = new DateTime();
					
					if(DateTime.TryParse(val, defFormat, System.Globalization.DateTimeStyles.None, out dt))
						return dt;
					else
						return null;
				// Same splitting and bounds as the first overload, but it returns the string, e.g.
				// "1/2/3" gives "01г02м03д".
				case TipDanni.стаж:
          if (val == "") {
            val = "00г00м00д";
            return val;
          }
					string[] par = val.Split(new char[] {' ', ',', '.', '-', ':', ';','/','г','м','д','ч'}, StringSplitOptions.RemoveEmptyEntries);
					int d=0, m=0, g=0, h=0;
					if(par.Length == 3 || par.Length == 4){
						if(Int32.TryParse(par[0], out g) && Int32.TryParse(par[1], out m) && Int32.TryParse(par[2], out d)){
							if(par.Length != 4 || Int32.TryParse(par[3], out h)){
								if(d >= 0 && d <= 31 && m >= 0 && m <= 12 && h >= 0 && h <= 8){
									val = g.ToString("00")+"г"+m.ToString("00")+"м"+d.ToString("00")+"д";
									if(par.Length == 4)
										val += h.ToString("00") + "ч";
									return val;
								}
							}
						}
					}
					return null;
				default:
					return null;
			}
		}

		//======================================
		public static Object SborPoleta(Object st1, Object st2, TipDanni tip){
			// Numbers are added. код keeps st1 unless st2 is non-zero. Integers are added. Text
			// keeps st2, or st1 marked with " ~" when st2 is empty. Any other kind returns st2.
			switch(tip){
				case TipDanni.десетичен:
				case TipDanni.сума:
				case TipDanni.процент:
          // A null st1 becomes an int 0, which none of the type tests match. Any int or other
          // unlisted type also counts as 0, e.g. an int 5 plus 2.5m gives 2.5.
          if (st1 == null) st1 = 0;
					decimal dec1 = 0;
					if(st1 is Decimal){
						dec1 = (decimal)st1;
					}
					else if(st1 is Single){
						dec1 = (decimal)(Single)st1;
					}
					else if(st1 is Double){
						dec1 = (decimal)(Double)st1;
					}

					decimal dec2 = 0;
					if(st2 is Decimal){
						dec2 = (Decimal)st2;
					}
					else if(st2 is Single){
						dec2 = (decimal)(Single)st2;
					}
					else if(st2 is Double){
						dec2 = (decimal)(Double)st2;
					}

					return dec1 + dec2;
				case TipDanni.код:
					// Convert.ToInt32 of a null st2 gives 0, so st1 is kept.
					if(Convert.ToInt32(st2) == 0)
						return st1;
					else
						return st2;
				case TipDanni.целочислен:
          // Null or empty sides count as 0. A non-numeric st2 is reported and st1 alone is
          // returned, e.g. 4 and "x" give 4.
          if (st1 == null || st1.ToString() == "") st1 = 0;
          if (st2 == null || st2.ToString() == "") st2 = 0;
          Object ob;
          try {
            ob = Convert.ToInt32(st1) + Convert.ToInt32(st2);
          }
          catch (FormatException) {
            MessageBox.Show(st2.ToString() + " е невалидна стойност за целочислено поле!", 
              "TipDanniServiz::SborPoleta", MessageBoxButtons.OK, MessageBoxIcon.Error);
            ob = Convert.ToInt32(st1);
          }
          return ob;
        case TipDanni.маска:
				case TipDanni.текст:
					// E.g. "abc" with an empty st2 gives "abc ~".
					if(st2.ToString() == "")
						return Convert.ToString(st1) + " ~";
					else
						return st2;
				default:
					return st2;
			}
		}

		//=========================================================
		public static bool ProverkaUslovie(Object stoinost, Object st_sr, String op, TipDanni tip){
			// Tests "stoinost op st_sr". op "*" always matches, and an unknown operator or kind
			// gives false.
			if(op == "*")
				return true;

			switch(tip){
				case TipDanni.дата:
          // A null comparison date becomes Konstanti.NullDate; stoinost must be a DateTime, or the
          // cast throws.
          if (st_sr == null) st_sr = Konstanti.NullDate;
					if( ((DateTime)stoinost > (DateTime)st_sr) && (op == ">") )
						return true;
					if( ((DateTime)stoinost >= (DateTime)st_sr) && (op == ">=") )
						return true;
					if( ((DateTime)stoinost < (DateTime)st_sr) && (op == "<") )
						return true;
					if( ((DateTime)stoinost <= (DateTime)st_sr) && (op == "<=") )
						return true;
					if( ((DateTime)stoinost == (DateTime)st_sr) && (op == "=") )
						return true;
					if( ((DateTime)stoinost != (DateTime)st_sr) && (op == "<>") )
						return true;
					break;
				case TipDanni.десетичен:
				case TipDanni.сума:
				case TipDanni.процент:
					// Converted as in SborPoleta, so an int or other unlisted type counts as 0.
					decimal dec1 = 0;
					if(stoinost is Decimal){
						dec1 = (decimal)stoinost;
					}
					else if(stoinost is Single){
						dec1 = (decimal)(Single)stoinost;
					}
					else if(stoinost is Double){
						dec1 = (decimal)(Double)stoinost;
					}

					decimal dec2 = 0;
					if(st_sr is Decimal){
						dec2 = (decimal)st_sr;
					}
					else if(st_sr is Single){
						dec2 = (decimal)(Single)st_sr;
					}
					else if(st_sr is Double){
						dec2 = (decimal)(Double)st_sr;
					}

					if((dec1 > dec2) && (op == ">"))
						return true;
					if((dec1 >= dec2) && (op == ">="))
						return true;
					if((dec1 < dec2) && (op == "<"))
						return true;
					if((dec1 <= dec2) && (op == "<="))
						return true;
					if((dec1 == dec2) && (op == "="))
						return true;
					if((dec1 != dec2) && (op == "<>"))
						return true;
					break;
				case TipDanni.код:
				case TipDanni.целочислен:
					// A string value is checked only for equality with st_sr's text, whatever op
					// is, so "5" against 5 gives true even for "<".
					if(stoinost.GetType() == typeof(String))
						return stoinost.Equals(st_sr.ToString());
					// Otherwise both sides must be boxed ints, or the unboxing casts throw.
					if(((int)stoinost > (int)st_sr) && (op == ">"))
						return true;
					if(((int)stoinost >= (int)st_sr) && (op == ">="))
						return true;
					if(((int)stoinost < (int)st_sr) && (op == "<"))
						return true;
					if(((int)stoinost <= (int)st_sr) && (op == "<="))
						return true;
					if(((int)stoinost == (int)st_sr) && (op == "="))
						return true;
					if(((int)stoinost != (int)st_sr) && (op == "<>"))
						return true;
					break;
				case TipDanni.маска:
				case TipDanni.текст:
					// Case-insensitive comparison using the current culture.
					int comp = String.Compare((String)stoinost, (String)st_sr, true);
					if((comp > 0) && (op == ">"))
						return true;
					if((comp >= 0) && (op == ">="))
						return true;
					if((comp < 0) && (op == "<"))
						return true;
					if((comp <= 0) && (op == "<="))
						return true;
					if((comp == 0) && (op == "="))
						return true;
					if((comp != 0) && (op == "<>"))
						return true;
					break;
				case TipDanni.стаж:
					String st1 = stoinost.ToString();
					String st2 = st_sr.ToString();
					// Both sides are normalised first, so "5 3 12" and "05г03м12д" compare as
					// equal. Empty parts after splitting are dropped, and the hour part is 0 when
					// absent.
					ParseStoinost(ref st1, tip);
					ParseStoinost(ref st2, tip);
					// If either side does not reduce to three or four numbers, no branch returns
					// and the result is false.
					string[] par1 = st1.Split(new char[] {' ', ',', '.', '-', ':', ';','/','г','м','д','ч'}, StringSplitOptions.RemoveEmptyEntries);
					int d1=0, m1=0, g1=0, h1=0;
					if(par1.Length == 3 || par1.Length == 4){
						if(Int32.TryParse(par1[0], out g1) && Int32.TryParse(par1[1], out m1) && Int32.TryParse(par1[2], out d1)){
							if(par1.Length != 4 || Int32.TryParse(par1[3], out h1)){
								string[] par2 = st2.Split(new char[] {' ', ',', '.', '-', ':', ';','/','г','м','д','ч'}, StringSplitOptions.RemoveEmptyEntries);
								int d2=0, m2=0, g2=0, h2=0;
								if(par2.Length == 3 || par2.Length == 4){
									if(Int32.TryParse(par2[0], out g2) && Int32.TryParse(par2[1], out m2) && Int32.TryParse(par2[2], out d2)){
										if(par2.Length != 4 || Int32.TryParse(par2[3], out h2)){
											if( (op == "=") && (g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 == h2))
												return true;
											if(op == "<>")
												if((g1 != g2) || (m1 != m2) || (d1 != d2) || (h1 != h2))
												return true;
											// Ordering compares g first, then m, d and h, e.g. "2
											// 1 0" against "1 11 30" gives true for ">".
											if(op == ">")
                        if ((g1 > g2) || ((g1 == g2) && (m1 > m2)) || ((g1 == g2) && (m1 == m2) && (d1 > d2)) || ((g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 > h2)))
                          return true;
											if(op == ">=")
                        if ((g1 > g2) || ((g1 == g2) && (m1 > m2)) || ((g1 == g2) && (m1 == m2) && (d1 > d2)) ||
                          ((g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 > h2)) || ((g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 == h2)))
                          return true;
											if(op == "<")
                        if ((g1 < g2) || ((g1 == g2) && (m1 < m2)) || ((g1 == g2) && (m1 == m2) && (d1 < d2)) || ((g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 < h2)))
                          return true;
											if(op == "<=")
                        if ((g1 < g2) || ((g1 == g2) && (m1 < m2)) || ((g1 == g2) && (m1 == m2) && (d1 < d2)) ||
                          ((g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 < h2)) || ((g1 == g2) && (m1 == m2) && (d1 == d2) && (h1 == h2)))
                          return true;
										}
									}
								}
							}
						}
					}
					break;
			}
			return false;
		}
	}
}
