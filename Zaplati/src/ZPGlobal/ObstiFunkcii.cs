/*
 * String helpers for fixed-width text and Bulgarian output: padding and alignment in a field, and
 * byte-table conversion between Windows-1251 and another single-byte encoding. Other helpers
 * format dates with bg-BG, compare prefixes with a wildcard, write amounts in Bulgarian words and
 * transliterate Cyrillic to Latin. RazdelqneText wraps text into a fixed number of aligned lines.
 * CenterText and PodravnqvaneText are the base that RazdelqneText and FunkciiControli's grid
 * printer build on, and Cifri serves SumaSlovom. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
namespace Zaplati.ZPGlobal
{
    public class ObstiFunkcii
    {
        /// <summary>
        /// Truncates text longer than len, then splits the padding with the odd space on the left.
        /// For example, "abcd" in 7 gives ceil(3/2) = 2 spaces before and 1 after: "  abcd ". Null
        /// counts as empty.
        /// </summary>
        public static string CenterText(string text, int len)
        {
            string result = "";
            if (text == null) text = "";
            string trText = (text.Length > len) ? text.Remove(len) : text;
            int startOfs = (int)Math.Ceiling(((double)(len - trText.Length)) / 2);
            if (startOfs > 0)
            {
                // A "{0,n}" format right-aligns an empty string in n characters, i.e. yields n
                // spaces.
                result += string.Format("{0," + startOfs + "}", "");
            }
            result += trText;
            if ((len - trText.Length - startOfs) > 0)
            {
                result += string.Format("{0," + (len - trText.Length - startOfs) + "}", "");
            }
            return result;
        }
        /// <summary>
        /// The result is len characters wide. Left pads on the right; any alignment other than
        /// Center and Left pads on the left; all three cut text longer than len.
        /// </summary>
        public static string PodravnqvaneText(string text, int len, HorizontalAlignment align)
        {
            if (align == HorizontalAlignment.Center)
                return CenterText(text, len);
            if (align == HorizontalAlignment.Left)
                return string.Format("{0,-" + len + "}",text.Length>len?text.Remove(len):text);
            return string.Format("{0," + len + "}", text.Length > len ? text.Remove(len) : text);
        }
        /// <summary>
        /// Encodes text as Windows-1251, keeps bytes below 0x80 and replaces each higher byte with
        /// cp2n[byte - 0x80], so the 128-entry table covers the whole upper half.
        /// </summary>
        public static byte[] AnsiToOem(string text)
        {
            byte[] cp2n = {
            (byte)' ', (byte)(char)0x0083, (byte)',', (byte)(char)0x00a3, (byte)'"', (byte)'_', (byte)(char)0x00c5, (byte)(char)0x00ce,
            (byte)' ', (byte)'%', (byte)'_', (byte)'<', (byte)'_', (byte)(char)0x008a, (byte)'_', (byte)'_',
            (byte)'_', (byte)'`', (byte)'\'', (byte)'"', (byte)'"', (byte)(char)0x00f9, (byte)'-', (byte)(char)0x00c4,
            (byte)' ', (byte)'T', (byte)'_', (byte)'>', (byte)'_', (byte)(char)0x00aa, (byte)'_', (byte)'_',
            (byte)' ', (byte)(char)0x0093, (byte)(char)0x00b3, (byte)'J', (byte)(char)0x000f, (byte)(char)0x0083, (byte)'|', (byte)(char)0x00d6,
            (byte)(char)0x0085, (byte)'C', (byte)'_', (byte)'<', (byte)(char)0x00cf, (byte)'-', (byte)'R', (byte)'I',

            (byte)(char)0x00f8, (byte)(char)0x00f1, (byte)'I', (byte)'i', (byte)(char)0x00a3, (byte)(char)0x00e6, (byte)(char)0x0014, (byte)(char)0x00fa,
            (byte)(char)0x00a5, (byte)(char)0x00d5, (byte)'_', (byte)'>', (byte)'j', (byte)'S', (byte)'s', (byte)'i',
            (byte)(char)0x0080, (byte)(char)0x0081, (byte)(char)0x0082, (byte)(char)0x0083, (byte)(char)0x0084, (byte)(char)0x0085, (byte)(char)0x0086, (byte)(char)0x0087,
            (byte)(char)0x0088, (byte)(char)0x0089, (byte)(char)0x008a, (byte)(char)0x008b, (byte)(char)0x008c, (byte)(char)0x008d, (byte)(char)0x008e, (byte)(char)0x008f,

            (byte)(char)0x0090, (byte)(char)0x0091, (byte)(char)0x0092, (byte)(char)0x0093, (byte)(char)0x0094, (byte)(char)0x0095, (byte)(char)0x0096, (byte)(char)0x0097,
            (byte)(char)0x0098, (byte)(char)0x0099, (byte)(char)0x009a, (byte)(char)0x009b, (byte)(char)0x009c, (byte)(char)0x009d, (byte)(char)0x009e, (byte)(char)0x009f,
            (byte)(char)0x00a0, (byte)(char)0x00a1, (byte)(char)0x00a2, (byte)(char)0x00a3, (byte)(char)0x00a4, (byte)(char)0x00a5, (byte)(char)0x00a6, (byte)(char)0x00a7,
            (byte)(char)0x00a8, (byte)(char)0x00a9, (byte)(char)0x00aa, (byte)(char)0x00ab, (byte)(char)0x00ac, (byte)(char)0x00ad, (byte)(char)0x00ae, (byte)(char)0x00af,

            (byte)(char)0x00b0, (byte)(char)0x00b1, (byte)(char)0x00b2, (byte)(char)0x00b3, (byte)(char)0x00b4, (byte)(char)0x00b5, (byte)(char)0x00b6, (byte)(char)0x00b7,
            (byte)(char)0x00b8, (byte)(char)0x00b9, (byte)(char)0x00ba, (byte)(char)0x00bb, (byte)(char)0x00bc, (byte)(char)0x00bd, (byte)(char)0x00be, (byte)(char)0x00bf
	};
            byte[] bt = System.Text.Encoding.GetEncoding(1251).GetBytes(text);
            // Windows-1251 has one byte per character, so this array and bt have the same length.
            byte[] oem = new byte[text.Length];
            for (int i = 0; i < bt.Length; i++)
            {
                if (bt[i] >= 0x80)
                    oem[i] = cp2n[bt[i] - 0x80];
                else
                    oem[i] = bt[i];
            }
            return oem;
        }
        /// <summary>
        /// Reverse direction: bytes 0x80 and up go through n2cp[byte - 0x80], lower bytes are kept,
        /// and the result is decoded as Windows-1251.
        /// </summary>
        public static string OemToAnsi(byte[] oem)
        {
            byte[] n2cp = {
            (byte)(char)0x00c0, (byte)(char)0x00c1, (byte)(char)0x00c2, (byte)(char)0x00c3, (byte)(char)0x00c4, (byte)(char)0x00c5, (byte)(char)0x00c6, (byte)(char)0x00c7,  
            (byte)(char)0x00c8, (byte)(char)0x00c9, (byte)(char)0x00ca, (byte)(char)0x00cb, (byte)(char)0x00cc, (byte)(char)0x00cd, (byte)(char)0x00ce, (byte)(char)0x00cf,
            (byte)(char)0x00d0, (byte)(char)0x00d1, (byte)(char)0x00d2, (byte)(char)0x00d3, (byte)(char)0x00d4, (byte)(char)0x00d5, (byte)(char)0x00d6, (byte)(char)0x00d7, 
            (byte)(char)0x00d8, (byte)(char)0x00d9, (byte)(char)0x00da, (byte)(char)0x00db, (byte)(char)0x00dc, (byte)(char)0x00dd, (byte)(char)0x00de, (byte)(char)0x00df,
            (byte)(char)0x00e0, (byte)(char)0x00e1, (byte)(char)0x00e2, (byte)(char)0x00e3, (byte)(char)0x00e4, (byte)(char)0x00e5, (byte)(char)0x00e6, (byte)(char)0x00e7,
            (byte)(char)0x00e8, (byte)(char)0x00e9, (byte)(char)0x00ea, (byte)(char)0x00eb, (byte)(char)0x00ec, (byte)(char)0x00ed, (byte)(char)0x00ee, (byte)(char)0x00ef,
            (byte)(char)0x00f0, (byte)(char)0x00f1, (byte)(char)0x00f2, (byte)(char)0x00f3, (byte)(char)0x00f4, (byte)(char)0x00f5, (byte)(char)0x00f6, (byte)(char)0x00f7,
            (byte)(char)0x00f8, (byte)(char)0x00f9, (byte)(char)0x00fa, (byte)(char)0x00fb, (byte)(char)0x00fc, (byte)(char)0x00fd, (byte)(char)0x00fe, (byte)(char)0x00ff,
            (byte)'L', (byte)'-', (byte)'T', (byte)'+', (byte)'-', (byte)'+', (byte)'+', (byte)'|',
            (byte)'L', (byte)(char)0x00c3, (byte)'-', (byte)'T', (byte)'+', (byte)'-', (byte)'+', (byte)'+',
            (byte)'_', (byte)'_', (byte)'_', (byte)'|', (byte)'+', (byte)(char)0x00b9, (byte)(char)0x00a7, (byte)'+',
            (byte)'+', (byte)'+', (byte)(char)0x00c3, (byte)'_', (byte)'_', (byte)'|', (byte)'|', (byte)'_',
            (byte)(char)0x00e0, (byte)'_', (byte)(char)0x00c3, (byte)(char)0x00ef, (byte)'_', (byte)'_', (byte)(char)0x00b5, (byte)(char)0x00f2,

            (byte)(char)0x00d4, (byte)'_', (byte)'_', (byte)'_', (byte)'_', (byte)'_', (byte)'_', (byte)(char)0x00cf,
            (byte)'=', (byte)(char)0x00b1, (byte)'>', (byte)'<', (byte)'f', (byte)'j', (byte)':', (byte)'=',
            (byte)(char)0x00b0, (byte)(char)0x0095, (byte)(char)0x00b7, (byte)'v', (byte)'n', (byte)'_', (byte)'_', (byte)' '
	};
            byte[] bt = new byte[oem.Length];
            for (int i = 0; i < oem.Length; i++)
            {
                if (oem[i] >= 0x80)
                    bt[i] = n2cp[oem[i] - 0x80];
                else
                    bt[i] = oem[i];
            }
            return System.Text.Encoding.GetEncoding(1251).GetString(bt);
        }
        /// <summary>
        /// Any date at or before Konstanti.NullDate, including default(DateTime), returns an empty
        /// string; other dates use fmt with Bulgarian month and day names.
        /// </summary>
        public static string FormatData(DateTime data, string fmt)
        {
            System.Globalization.DateTimeFormatInfo dtFormat = new System.Globalization.CultureInfo("bg-BG").DateTimeFormat;

            if (data <= Konstanti.NullDate) return "";
            return data.ToString(fmt, dtFormat);
        }
        /// <summary>
        /// Compares the first daljina characters, where the wildcard in chast matches anything:
        /// "12345" against "1?3" with '?' and daljina 3 is true. Both strings need at least daljina
        /// characters.
        /// </summary>
        public static bool SravniString(string palen, string chast, char wildcard, int daljina)
        {
            for (int i = 0; i < daljina; i++)
            {
                if (chast[i] != palen[i] && chast[i] != wildcard)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Writes 0 to 999 in Bulgarian words and returns "" for 1000 and more, so SumaSlovom
        /// splits amounts into millions, thousands and units first. big adds the conjunction "и"
        /// when the number follows a higher group. hilqdi switches 1 and 2 to "една" and "две", the
        /// forms used before "хиляди".
        /// </summary>
        private static string Cifri(long num, bool big, bool hilqdi)
        {
            string result = "";

            string[] imeCifra = new string[] { "", "един", "два", "три", "четири", "пет", "шест", "седем", "осем", "девет", "десет", "единадесет" };

            if (num < 12)   // 0..11
            {
                // Below 12 the word comes straight from imeCifra, preceded by "и " or a space; 0
                // gives "".
                if (num != 0)
                {
                    string duma = (hilqdi && num == 1) ? "една" : (hilqdi && num == 2) ? "две" : imeCifra[num];
                    if (big)
                        result = "и " + duma;
                    else
                        result = " " + duma;
                    return result;
                }
                else
                {
                    return imeCifra[num];
                }
            }

            if (num < 100)  // 12..99
            {
                // 12 to 19 join the units word and "надесет": 13 gives "три" + "надесет".
                if (num < 20)   // 12..19
                {
                    if (big)
                        result = "и ";
                    result += imeCifra[num % 10];
                    result += "надесет";
                    return result;
                }

                // For 20 to 99, num % (des * 10) equals num % 10: 47 gives des 4 and ed 7, and the
                // result "четиридесет и седем".
                int des = (int)num / 10;     // Брои на десетките: 2,3,4,5,...
                int ed = (int)(num % (des * 10));    // Брои на единиците

                // With big set, a round ten takes the conjunction in front: 120 ends as "сто и
                // двадесет ".
                if (big && ed == 0)
                    result += "и ";
                result += imeCifra[des];     // Словесен образ на десетките
                result += "десет ";           // ...плюс думата "десет"
                if (ed != 0)
                    result += "и ";
                if (ed == 1)
                {
                    if (hilqdi)
                        result += "една";
                    else
                        result += "един";
                }
                else if (ed == 2)
                {
                    if (hilqdi)
                        result += "две";
                    else
                        result += "два";
                }
                else
                    result += imeCifra[ed];   // Словесен образ на единиците
                return result;
            }

            if (num < 1000) // 100..999
            {
                // Hundreds 1, 2 and 3 have their own words; 4 to 9 join imeCifra with "стотин". "и
                // " goes before the hundreds only for a round hundred with big set.
                int s = (int)(num / 100);    // Брои на стотиците 1,2,3,4,5,6..9
                switch (s)
                {
                    case 1:
                        {
                            if (num % 100 == 0)
                                if (big)
                                    result += "и ";
                            result += "сто " + "";     //Словесен еквивалент
                            break;
                        }
                    case 2:
                        {
                            if (num % 100 == 0)
                                if (big)
                                    result += "и ";
                            result += "двеста " + "";     //Словесен еквивалент
                            break;
                        }
                    case 3:
                        {
                            if (num % 100 == 0)
                                if (big)
                                    result += "и ";
                            result += "триста " + "";     //Словесен еквивалент
                            break;
                        }
                    default:
                        {
                            if (num % 100 == 0)
                                if (big)
                                    result += "и ";
                            result += imeCifra[s];
                            result += "стотин ";
                            break;
                        }
                }

                // The remainder is always written with big true, so 105 becomes "сто " + "и пет"
                // and 345 becomes "триста четиридесет и пет".
                result += Cifri(num % 100, true, hilqdi);

                return result;
            }

            return "";
        }

        /// <summary>
        /// The output has four slots joined by spaces: millions, thousands, units and two-digit
        /// stotinki. For example, 2345.67 gives " две хиляди триста четиридесет и пет лв. 67 ст.",
        /// with the leading space left by the empty millions slot.
        /// </summary>
        public static string SumaSlovom(decimal suma)
        {
            string formatSuma = "{0} {1} {2} лв. {3} ст.";
            long celaChast = (long)suma;
            string drabnaChast;
            // "F" gives two decimals in the current culture, so the separator is looked for as '.'
            // and then ','.
            string strSuma = string.Format("{0:F}", suma);
            if (strSuma.IndexOf('.') == -1)
            {
                if (strSuma.IndexOf(',') == -1)
                    drabnaChast = "00";
                else
                    drabnaChast = strSuma.Substring(strSuma.IndexOf(',') + 1, 2);
            }
            else
            {
                drabnaChast = strSuma.Substring(strSuma.IndexOf(".") + 1, 2);
            }
            string result = "";
            string milioni = ""; string hiliadi = ""; string edinici = ""; string s4 = "";
            if (suma >= 1000000)   // 1M i poveche
            {
                // Millions take no conjunction and masculine forms: 3000000 gives " три милиона ".
                milioni += Cifri((long)suma / 1000000, false, false);     // Broi milionite v sumata
                if ((celaChast / 1000000) == 1) // Ima 1 milion: "1 милион"
                    milioni += " милион ";
                else                        //  Ima poveche ot ezin milion: "X милиона"
                    milioni += " милиона ";
                celaChast %= 1000000;
            }
            if (celaChast < 1000)
            {
                hiliadi = "";
            }
            else
            {
                // One and two thousand are spelled directly; from three on, Cifri is called with
                // hilqdi true, so 21000 gives "двадесет и една хиляди".
                if (celaChast / 1000 == 1)      // Ima 1 hiliada: "хиляда"
                    hiliadi += "хиляда";
                else if (celaChast / 1000 == 2) // Ima 2 hiliadi
                    hiliadi += "две хиляди";
                else
                {
                    hiliadi += Cifri(celaChast / 1000, (suma >= 1000000), true);     // Broi hiliadite v saymata
                    hiliadi += " хиляди";                  //  Ima poveche ot dve hiliadi: "X hiliadi"
                }
                celaChast %= 1000;
            }
            // big is true above 1000, so a units part after a higher group starts with "и": 1005
            // gives "хиляда и пет".
            edinici = Cifri(celaChast, (suma > 1000), false);

            result = string.Format(formatSuma, milioni, hiliadi, edinici, drabnaChast);
            return result;
        }
        /// <summary>
        /// Maps each lower-case Cyrillic letter in the table to Latin letters. An upper-case letter
        /// is found by adding 0x20, the Unicode distance from А–Я to а–я. Its first Latin letter is
        /// then made upper case by subtracting 0x20, the ASCII distance, so "Щука" gives "Stuka".
        /// Characters not in the table are copied unchanged.
        /// </summary>
        public static string TransliteraciqText(string text)
        {
            Dictionary<char, string> trans = new Dictionary<char, string>();
            trans.Add('а', "a");
            trans.Add('б', "b");
            trans.Add('в', "v");
            trans.Add('г', "g");
            trans.Add('д', "d");
            trans.Add('е', "e");
            trans.Add('ж', "zh");
            trans.Add('з', "z");
            trans.Add('и', "i");
            trans.Add('й', "j");
            trans.Add('к', "k");
            trans.Add('л', "l");
            trans.Add('м', "m");
            trans.Add('н', "n");
            trans.Add('о', "o");
            trans.Add('п', "p");
            trans.Add('р', "r");
            trans.Add('с', "s");
            trans.Add('т', "t");
            trans.Add('у', "u");
            trans.Add('ф', "f");
            trans.Add('х', "h");
            trans.Add('ц', "c");
            trans.Add('ч', "ch");
            trans.Add('ш', "sh");
            trans.Add('щ', "st");
            trans.Add('ь', "y");
            trans.Add('ъ', "y");
            trans.Add('ю', "iu");
            trans.Add('я', "ia");
            string result = "";
            for (int i = 0; i < text.Length; i++)
            {
                if (trans.ContainsKey(text[i]))
                {
                    result += trans[text[i]];
                }
                else if (trans.ContainsKey((char)(text[i] + 0x20)))
                {
                    if (trans[(char)(text[i] + 0x20)].Length == 1)
                        result += ((char)(trans[(char)(text[i] + 0x20)][0] - 0x20)).ToString();
                    else
                        result += ((char)(trans[(char)(text[i] + 0x20)][0] - 0x20)).ToString() + trans[(char)(text[i] + 0x20)].Substring(1);
                }
                else
                    result += text[i].ToString();
            }
            return result;
        }
        /// <summary>
        /// Returns exactly chasti strings, each daljina_chast wide and aligned. Text is split at
        /// '\n' with empty pieces dropped, and each piece is broken at separators into lines. Lines
        /// past chasti are dropped, and missing ones are filled with spaces.
        /// </summary>
        public static List<string> RazdelqneText(string text, int chasti, int daljina_chast, HorizontalAlignment align)
        {
            List<string> rez = new List<string>();
            string praznoPodr = "";
            praznoPodr = praznoPodr.PadLeft(daljina_chast);
            // Splitting only on '\n' leaves a '\r' at the end of each piece of CRLF text.
            foreach (string chast in text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                text = chast;
                while (text.Length > 0 && rez.Count < chasti)
                {
                    if (text.Length <= daljina_chast)
                    {
                        rez.Add(ObstiFunkcii.PodravnqvaneText(text.Substring(0, text.Length > daljina_chast ? daljina_chast : text.Length), daljina_chast, align));
                        text = "";
                    }
                    else
                    {
                        string[] gChasti = text.Split(new char[] { ',', ' ', '.', '-', '"' });
                        int dJ = 0;
                        int k;
                        // Takes whole words while they fit: "abc def ghi" at width 8 gives dJ 4,
                        // then 8, then stops. The line is "abc def " and "ghi" goes to the next
                        // line.
                        for (k = 0; k < gChasti.Length && dJ + gChasti[k].Length < daljina_chast; k++)
                        {
                            dJ += gChasti[k].Length + 1;
                        }
                        // dJ 0 means the first word alone is wider than the line, so it is cut at
                        // daljina_chast.
                        if (dJ == 0)
                        {
                            rez.Add(ObstiFunkcii.PodravnqvaneText(text.Substring(0, text.Length > daljina_chast ? daljina_chast : text.Length), daljina_chast, align));
                            dJ = daljina_chast;
                        }
                        else
                        {
                            rez.Add(ObstiFunkcii.PodravnqvaneText(text.Remove(dJ), daljina_chast, align));
                        }
                        // The separator after the last taken word stays on the current line.
                        text = text.Substring(dJ);
                    }
                }
            }
            while (rez.Count < chasti)
            {
                rez.Add(praznoPodr);
            }
            return rez;
        }

    }
}
