using System;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Банкова сметка във формат IBAN (ISO 13616) и проверката ѝ по контролните цифри.
    /// </summary>
    public class IBAN
    {
        private string sIban;

        public IBAN(string iban)
        {
            sIban = (iban ?? "").Replace(" ", "").ToUpperInvariant();
        }

        public string iban
        {
            get { return sIban; }
        }

        /// <summary>
        /// Дължина от 15 до 34 знака, код на държава (2 букви), 2 контролни цифри, само букви и
        /// цифри; с първите 4 знака преместени в края и буквите заменени с 10..35 числото дава
        /// остатък 1 при деление на 97.
        /// </summary>
        public bool IsIbanCorrect()
        {
            if (sIban.Length < 15 || sIban.Length > 34)
                return false;
            if (!Char.IsLetter(sIban[0]) || !Char.IsLetter(sIban[1]) || !Char.IsDigit(sIban[2]) || !Char.IsDigit(sIban[3]))
                return false;
            string s = sIban.Substring(4) + sIban.Substring(0, 4);
            int ostatak = 0;
            foreach (char c in s)
            {
                int v;
                if (c >= '0' && c <= '9')
                    v = c - '0';
                else if (c >= 'A' && c <= 'Z')
                    v = c - 'A' + 10;
                else
                    return false;
                ostatak = v < 10 ? (ostatak * 10 + v) % 97 : (ostatak * 100 + v) % 97;
            }
            return ostatak == 1;
        }

        /// <summary>
        /// BIC на банката по български IBAN: кодът на банката (знаци 5 до 8) и "BGSF"; за друг
        /// IBAN - празен текст.
        /// </summary>
        public static string GetBIC(string iban)
        {
            string s = new IBAN(iban).sIban;
            if (s.Length < 8 || !s.StartsWith("BG"))
                return "";
            return s.Substring(4, 4) + "BGSF";
        }

        public override string ToString()
        {
            return sIban;
        }
    }
}
