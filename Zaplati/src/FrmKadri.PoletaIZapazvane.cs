/*
 * Per-field input filtering, saving and record navigation for the staff-record form. Each
 * TextChanged handler keeps a matching s-field holding the last accepted text and puts that text
 * back as soon as the box holds a character outside its allowed set. Numeric boxes take ASCII
 * digits, and some also take the current culture's decimal separator. Free-text boxes reject
 * comma, backslash and apostrophe, and most of them also reject slash. The save, new-record,
 * previous-record and closing paths all call HasFormChangedKadar and HasFormChangedKadarCollection
 * first, then SaveKad, and bNov's back colour marks whether a new, unsaved record is being
 * entered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati
{
    public partial class FrmKadri
    {
        /// <summary>
        /// Accepts ASCII digits, Latin letters and the four symbols '-', '_', '$' and '+'. A
        /// failing character can be anywhere, so a paste is judged as a whole. Example: sSlNo holds
        /// "AB12" and the user types '#'. The text goes back to "AB12" and the caret moves to
        /// position 4. The non-short-circuit '|' gives the same truth values as '||' here.
        /// </summary>
        private void eSlNo_TextChanged(System.Object sender, System.EventArgs e)
        {
            // An empty box skips the loop and is stored as the accepted value.
            for (int i = 0; i < eSlNo.Text.Length; i++)
            {
                if ((eSlNo.Text[i] < '0' | eSlNo.Text[i] > '9') && (eSlNo.Text[i] < 'A' | eSlNo.Text[i] > 'Z') && (eSlNo.Text[i] < 'a' | eSlNo.Text[i] > 'z') && (eSlNo.Text[i] != '-') && (eSlNo.Text[i] != '_') && (eSlNo.Text[i] != '$') && (eSlNo.Text[i] != '+'))
                {
                    // Assigning Text can raise this handler again. The restored text passed this
                    // check when it was stored, so the nested call only stores it once more.
                    eSlNo.Text = sSlNo;
                    // Puts the caret at the end of the restored text so the user keeps typing
                    // after it.
                    eSlNo.SelectionStart = eSlNo.Text.Length;
                    return;
                }
            }
            // Becomes the rollback point for the next edit.
            sSlNo = eSlNo.Text;
        }

        /// <summary>
        /// Only the caption switches between the two identifier labels. eEgn keeps the same
        /// digits-only rule in both states.
        /// </summary>
        private void ckbEgn_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (ckbEgn.Checked)
                ckbEgn.Text = "ЛНЧ";
            else
                ckbEgn.Text = "ЕГН";
        }

        /// <summary>
        /// Digits only. Pasting "12a" rejects the whole paste, not just the letter.
        /// </summary>
        private void eEgn_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eEgn.Text.Length; i++)
            {
                if (eEgn.Text[i] < '0' | eEgn.Text[i] > '9')
                {
                    eEgn.Text = sEGN;
                    eEgn.SelectionStart = eEgn.Text.Length;
                    return;
                }
            }
            sEGN = eEgn.Text;
        }

        /// <summary>
        /// Digits only, with the same rollback pattern as eEgn.
        /// </summary>
        private void eLKN_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eLKN.Text.Length; i++)
            {
                if (eLKN.Text[i] < '0' | eLKN.Text[i] > '9')
                {
                    eLKN.Text = sLKN;
                    eLKN.SelectionStart = eLKN.Text.Length;
                    return;
                }
            }
            sLKN = eLKN.Text;
        }

        /// <summary>
        /// Rejects only comma, slash, backslash and apostrophe. Letters in any script, digits,
        /// spaces and other punctuation pass.
        /// </summary>
        private void eAdres_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eAdres.Text.Length; i++)
            {
                if (eAdres.Text[i] == ',' | eAdres.Text[i] == '/' | eAdres.Text[i] == '\\' | eAdres.Text[i] == '\'')
                {
                    eAdres.Text = sAdres;
                    eAdres.SelectionStart = eAdres.Text.Length;
                    return;
                }
            }
            sAdres = eAdres.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void ePK_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < ePK.Text.Length; i++)
            {
                if (ePK.Text[i] < '0' | ePK.Text[i] > '9')
                {
                    ePK.Text = sPK;
                    ePK.SelectionStart = ePK.Text.Length;
                    return;
                }
            }
            sPK = ePK.Text;
        }

        /// <summary>
        /// Same four rejected characters as eAdres, with its own rollback field.
        /// </summary>
        private void eAdresChujb_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eAdresChujb.Text.Length; i++)
            {
                if (eAdresChujb.Text[i] == ',' | eAdresChujb.Text[i] == '/' | eAdresChujb.Text[i] == '\\' | eAdresChujb.Text[i] == '\'')
                {
                    eAdresChujb.Text = sAdresChujb;
                    eAdresChujb.SelectionStart = eAdresChujb.Text.Length;
                    return;
                }
            }
            sAdresChujb = eAdresChujb.Text;
        }

        /// <summary>
        /// Digits plus the first character of the current culture's decimal separator. Example:
        /// with ',' as the separator, "8,5" is kept, but "8.5" rolls back when the '.' is reached.
        /// Only the set of characters is checked here, not whether the whole text forms a number.
        /// </summary>
        private void eRabDen_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eRabDen.Text.Length; i++)
            {
                if (eRabDen.Text[i] < '0' | eRabDen.Text[i] > '9')
                {
                    // The separator is read from the current thread's culture at every check, so
                    // it follows whatever culture is active when the user types.
                    if (eRabDen.Text[i] != System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
                    {
                        eRabDen.Text = sRabDen;
                        eRabDen.SelectionStart = eRabDen.Text.Length;
                        return;
                    }
                }
            }
            sRabDen = eRabDen.Text;
        }

        /// <summary>
        /// Digits only, with no decimal separator, unlike eRabDen.
        /// </summary>
        private void ePalenRabDen_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < ePalenRabDen.Text.Length; i++)
            {
                if (ePalenRabDen.Text[i] < '0' | ePalenRabDen.Text[i] > '9')
                {
                    ePalenRabDen.Text = sPalenRabDen;
                    ePalenRabDen.SelectionStart = ePalenRabDen.Text.Length;
                    return;
                }
            }
            sPalenRabDen = ePalenRabDen.Text;
        }

        /// <summary>
        /// Rejects comma, slash, backslash and apostrophe.
        /// </summary>
        private void eObrazovanie_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eObrazovanie.Text.Length; i++)
            {
                if (eObrazovanie.Text[i] == ',' | eObrazovanie.Text[i] == '/' | eObrazovanie.Text[i] == '\\' | eObrazovanie.Text[i] == '\'')
                {
                    eObrazovanie.Text = sObrazovanie;
                    eObrazovanie.SelectionStart = eObrazovanie.Text.Length;
                    return;
                }
            }
            sObrazovanie = eObrazovanie.Text;
        }

        /// <summary>
        /// Same four rejected characters.
        /// </summary>
        private void eLKOt_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eLKOt.Text.Length; i++)
            {
                if (eLKOt.Text[i] == ',' | eLKOt.Text[i] == '/' | eLKOt.Text[i] == '\\' | eLKOt.Text[i] == '\'')
                {
                    eLKOt.Text = sLKOt;
                    eLKOt.SelectionStart = eLKOt.Text.Length;
                    return;
                }
            }
            sLKOt = eLKOt.Text;
        }

        /// <summary>
        /// Same four rejected characters. Any address shape is otherwise accepted.
        /// </summary>
        private void eEmail_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eEmail.Text.Length; i++)
            {
                if (eEmail.Text[i] == ',' | eEmail.Text[i] == '/' | eEmail.Text[i] == '\\' | eEmail.Text[i] == '\'')
                {
                    eEmail.Text = sEmail;
                    eEmail.SelectionStart = eEmail.Text.Length;
                    return;
                }
            }
            sEmail = eEmail.Text;
        }

        /// <summary>
        /// Slash is allowed in this box. Only comma, backslash and apostrophe roll the text back.
        /// </summary>
        private void eProekt_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eProekt.Text.Length; i++)
            {
                if (eProekt.Text[i] == ',' | eProekt.Text[i] == '\\' | eProekt.Text[i] == '\'')
                {
                    eProekt.Text = sProekt;
                    eProekt.SelectionStart = eProekt.Text.Length;
                    return;
                }
            }
            sProekt = eProekt.Text;
        }

        /// <summary>
        /// Rejects comma, slash, backslash and apostrophe. There is no length or format check here.
        /// </summary>
        private void eIBAN_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eIBAN.Text.Length; i++)
            {
                if (eIBAN.Text[i] == ',' | eIBAN.Text[i] == '/' | eIBAN.Text[i] == '\\' | eIBAN.Text[i] == '\'')
                {
                    eIBAN.Text = sIBAN;
                    eIBAN.SelectionStart = eIBAN.Text.Length;
                    return;
                }
            }
            sIBAN = eIBAN.Text;
        }

        /// <summary>
        /// Same rule as eIBAN, with its own rollback field sNoiIBAN.
        /// </summary>
        private void eNoiIBAN_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eNoiIBAN.Text.Length; i++)
            {
                if (eNoiIBAN.Text[i] == ',' | eNoiIBAN.Text[i] == '/' | eNoiIBAN.Text[i] == '\\' | eNoiIBAN.Text[i] == '\'')
                {
                    eNoiIBAN.Text = sNoiIBAN;
                    eNoiIBAN.SelectionStart = eNoiIBAN.Text.Length;
                    return;
                }
            }
            sNoiIBAN = eNoiIBAN.Text;
        }

        /// <summary>
        /// Rejects comma, slash, backslash and apostrophe.
        /// </summary>
        private void eBic_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eBic.Text.Length; i++)
            {
                if (eBic.Text[i] == ',' | eBic.Text[i] == '/' | eBic.Text[i] == '\\' | eBic.Text[i] == '\'')
                {
                    eBic.Text = sBic;
                    eBic.SelectionStart = eBic.Text.Length;
                    return;
                }
            }
            sBic = eBic.Text;
        }

        /// <summary>
        /// Allows slash, like eProekt.
        /// </summary>
        private void eDogN_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eDogN.Text.Length; i++)
            {
                if (eDogN.Text[i] == ',' | eDogN.Text[i] == '\\' | eDogN.Text[i] == '\'')
                {
                    eDogN.Text = sDogN;
                    eDogN.SelectionStart = eDogN.Text.Length;
                    return;
                }
            }
            sDogN = eDogN.Text;
        }

        /// <summary>
        /// The handler name differs from its control. It filters eDopSporazN and keeps sDopSporazN,
        /// and it allows slash.
        /// </summary>
        private void eDopSporazNom_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eDopSporazN.Text.Length; i++)
            {
                if (eDopSporazN.Text[i] == ',' | eDopSporazN.Text[i] == '\\' | eDopSporazN.Text[i] == '\'')
                {
                    eDopSporazN.Text = sDopSporazN;
                    eDopSporazN.SelectionStart = eDopSporazN.Text.Length;
                    return;
                }
            }
            sDopSporazN = eDopSporazN.Text;
        }

        /// <summary>
        /// Allows slash and rejects comma, backslash and apostrophe.
        /// </summary>
        private void eZapN_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eZapN.Text.Length; i++)
            {
                if (eZapN.Text[i] == ',' | eZapN.Text[i] == '\\' | eZapN.Text[i] == '\'')
                {
                    eZapN.Text = sZapN;
                    eZapN.SelectionStart = eZapN.Text.Length;
                    return;
                }
            }
            sZapN = eZapN.Text;
        }

        /// <summary>
        /// Digits only. Years, months and days have no range check, so a value such as "45" is
        /// accepted.
        /// </summary>
        private void eOsStajGod_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eOsStajGod.Text.Length; i++)
            {
                if (eOsStajGod.Text[i] < '0' | eOsStajGod.Text[i] > '9')
                {
                    eOsStajGod.Text = sOsStajGod;
                    eOsStajGod.SelectionStart = eOsStajGod.Text.Length;
                    return;
                }
            }
            sOsStajGod = eOsStajGod.Text;
        }

        /// <summary>
        /// Digits only, with no upper bound.
        /// </summary>
        private void eOsStajMes_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eOsStajMes.Text.Length; i++)
            {
                if (eOsStajMes.Text[i] < '0' | eOsStajMes.Text[i] > '9')
                {
                    eOsStajMes.Text = sOsStajMes;
                    eOsStajMes.SelectionStart = eOsStajMes.Text.Length;
                    return;
                }
            }
            sOsStajMes = eOsStajMes.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eOsStajDen_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eOsStajDen.Text.Length; i++)
            {
                if (eOsStajDen.Text[i] < '0' | eOsStajDen.Text[i] > '9')
                {
                    eOsStajDen.Text = sOsStajDen;
                    eOsStajDen.SelectionStart = eOsStajDen.Text.Length;
                    return;
                }
            }
            sOsStajDen = eOsStajDen.Text;
        }

        /// <summary>
        /// Digits plus the culture's decimal separator, so a fractional value can be entered.
        /// </summary>
        private void eOsStajChas_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eOsStajChas.Text.Length; i++)
            {
                if (eOsStajChas.Text[i] < '0' | eOsStajChas.Text[i] > '9')
                {
                    if (eOsStajChas.Text[i] != System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
                    {
                        eOsStajChas.Text = sOsStajChas;
                        eOsStajChas.SelectionStart = eOsStajChas.Text.Length;
                        return;
                    }
                }
            }
            sOsStajChas = eOsStajChas.Text;
        }

        /// <summary>
        /// Digits only, like the other year/month/day boxes below.
        /// </summary>
        private void eTrStajKlasGod_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajKlasGod.Text.Length; i++)
            {
                if (eTrStajKlasGod.Text[i] < '0' | eTrStajKlasGod.Text[i] > '9')
                {
                    eTrStajKlasGod.Text = sTrStajKlasGod;
                    eTrStajKlasGod.SelectionStart = eTrStajKlasGod.Text.Length;
                    return;
                }
            }
            sTrStajKlasGod = eTrStajKlasGod.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajKlasMes_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajKlasMes.Text.Length; i++)
            {
                if (eTrStajKlasMes.Text[i] < '0' | eTrStajKlasMes.Text[i] > '9')
                {
                    eTrStajKlasMes.Text = sTrStajKlasMes;
                    eTrStajKlasMes.SelectionStart = eTrStajKlasMes.Text.Length;
                    return;
                }
            }
            sTrStajKlasMes = eTrStajKlasMes.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajKlasDen_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajKlasDen.Text.Length; i++)
            {
                if (eTrStajKlasDen.Text[i] < '0' | eTrStajKlasDen.Text[i] > '9')
                {
                    eTrStajKlasDen.Text = sTrStajKlasDen;
                    eTrStajKlasDen.SelectionStart = eTrStajKlasDen.Text.Length;
                    return;
                }
            }
            sTrStajKlasDen = eTrStajKlasDen.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajSysGod_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajSysGod.Text.Length; i++)
            {
                if (eTrStajSysGod.Text[i] < '0' | eTrStajSysGod.Text[i] > '9')
                {
                    eTrStajSysGod.Text = sTrStajSysGod;
                    eTrStajSysGod.SelectionStart = eTrStajSysGod.Text.Length;
                    return;
                }
            }
            sTrStajSysGod = eTrStajSysGod.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajSysMes_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajSysMes.Text.Length; i++)
            {
                if (eTrStajSysMes.Text[i] < '0' | eTrStajSysMes.Text[i] > '9')
                {
                    eTrStajSysMes.Text = sTrStajSysMes;
                    eTrStajSysMes.SelectionStart = eTrStajSysMes.Text.Length;
                    return;
                }
            }
            sTrStajSysMes = eTrStajSysMes.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajSysDen_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajSysDen.Text.Length; i++)
            {
                if (eTrStajSysDen.Text[i] < '0' | eTrStajSysDen.Text[i] > '9')
                {
                    eTrStajSysDen.Text = sTrStajSysDen;
                    eTrStajSysDen.SelectionStart = eTrStajSysDen.Text.Length;
                    return;
                }
            }
            sTrStajSysDen = eTrStajSysDen.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajPredprGod_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajPredprGod.Text.Length; i++)
            {
                if (eTrStajPredprGod.Text[i] < '0' | eTrStajPredprGod.Text[i] > '9')
                {
                    eTrStajPredprGod.Text = sTrStajPredprGod;
                    eTrStajPredprGod.SelectionStart = eTrStajPredprGod.Text.Length;
                    return;
                }
            }
            sTrStajPredprGod = eTrStajPredprGod.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajPredprMes_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajPredprMes.Text.Length; i++)
            {
                if (eTrStajPredprMes.Text[i] < '0' | eTrStajPredprMes.Text[i] > '9')
                {
                    eTrStajPredprMes.Text = sTrStajPredprMes;
                    eTrStajPredprMes.SelectionStart = eTrStajPredprMes.Text.Length;
                    return;
                }
            }
            sTrStajPredprMes = eTrStajPredprMes.Text;
        }

        /// <summary>
        /// Digits only.
        /// </summary>
        private void eTrStajPredprDen_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajPredprDen.Text.Length; i++)
            {
                if (eTrStajPredprDen.Text[i] < '0' | eTrStajPredprDen.Text[i] > '9')
                {
                    eTrStajPredprDen.Text = sTrStajPredprDen;
                    eTrStajPredprDen.SelectionStart = eTrStajPredprDen.Text.Length;
                    return;
                }
            }
            sTrStajPredprDen = eTrStajPredprDen.Text;
        }

        /// <summary>
        /// Digits only. Its counterpart eOsStajPMes also allows the decimal separator.
        /// </summary>
        private void eTrStajPMes_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eTrStajPMes.Text.Length; i++)
            {
                if (eTrStajPMes.Text[i] < '0' | eTrStajPMes.Text[i] > '9')
                {
                    eTrStajPMes.Text = sTrStajPMes;
                    eTrStajPMes.SelectionStart = eTrStajPMes.Text.Length;
                    return;
                }
            }
            sTrStajPMes = eTrStajPMes.Text;
        }

        /// <summary>
        /// Digits plus the culture's decimal separator.
        /// </summary>
        private void eOsStajPMes_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eOsStajPMes.Text.Length; i++)
            {
                if (eOsStajPMes.Text[i] < '0' | eOsStajPMes.Text[i] > '9')
                {
                    if (eOsStajPMes.Text[i] != System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
                    {
                        eOsStajPMes.Text = sOsStajPMes;
                        eOsStajPMes.SelectionStart = eOsStajPMes.Text.Length;
                        return;
                    }
                }
            }
            sOsStajPMes = eOsStajPMes.Text;
        }

        /// <summary>
        /// Digits plus the decimal separator. The rollback field is spelled sOTVasn, not after the
        /// control name.
        /// </summary>
        private void eOTVazn_TextChanged(System.Object sender, System.EventArgs e)
        {
            for (int i = 0; i < eOTVazn.Text.Length; i++)
            {
                if (eOTVazn.Text[i] < '0' | eOTVazn.Text[i] > '9')
                {
                    if (eOTVazn.Text[i] != System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
                    {
                        eOTVazn.Text = sOTVasn;
                        eOTVazn.SelectionStart = eOTVazn.Text.Length;
                        return;
                    }
                }
            }
            sOTVasn = eOTVazn.Text;
        }

        /// <summary>
        /// Saves on an explicit click, then refreshes the form state and reselects the change entry
        /// that was current.
        /// </summary>
        private void bZapazi_Click(System.Object sender, System.EventArgs e)
        {
            string s;
            // The change description in s is not shown on this path.
            bool isKadarChanged = HasFormChangedKadar(out s);

            string k;
            bool isKadarCollectionChanged = HasFormChangedKadarCollection(out k);
            // If nothing changed, the handler returns with no message and no refresh.
            if (isKadarChanged == false && isKadarCollectionChanged == false)
            {
                return;
            }

            bool isSavedOK = false;
            // SaveKad gets isKadarChanged, so a change limited to the collection passes false.
            if (SaveKad(isKadarChanged))
            {
                MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Restoring the default colour ends new-record mode, which other handlers read
                // from bNov.BackColor.
                bNov.BackColor = bNovDefaultColor;
                // The main window's month selector and menu are turned back on only after a
                // successful save, undoing the lock set in bNov_Click.
                isSavedOK = true;
                ((MainForm)Application.OpenForms["MainForm"]).Controls["tbRabMesec"].Enabled = true;
                ((MainForm)Application.OpenForms["MainForm"]).Controls["GlavnoMenu"].Enabled = true;
            }
            else
            {
                MessageBox.Show("Данните не бяха запазени!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Copies the date before the form is refreshed, so the same change entry can be looked
            // up afterwards.
            DateTime cDataPromqnaCopy = new DateTime(cDataPromqna.Ticks);
            // An index of 0 or above means a stored record is current. Its change list is refilled
            // only when the save succeeded.
            if (ZPGlobal.Global.CurrentKadIx > -1)
            {
                EnableForm(true);
                if (isSavedOK)
                    FillCbKadChanges();
            }
            else if (bNov.BackColor == bNovDefaultColor)
            {
                // This branch covers no current record while not in new-record mode. If a save in
                // new-record mode fails, the colour stays PaleGreen, neither branch runs, and the
                // form stays editable.
                EnableForm(false);
                FillCbKadChanges();
            }

            // The lookup uses ToShortDateString, so it matches only if cbKadChanges items are in
            // that same text form. With no match, the selection is left unchanged.
            if (cbKadChanges.Visible == true)
            {
                int ix = cbKadChanges.Items.IndexOf(cDataPromqnaCopy.ToShortDateString());
                if (ix > -1)
                    cbKadChanges.SelectedIndex = ix;
            }
        }

        /// <summary>
        /// Public prompt-and-save for callers outside this form. It always passes false to SaveKad,
        /// unlike the click handlers.
        /// </summary>
        public void SaveKadIfChanged()
        {
            string s;
            bool isKadarChanged = HasFormChangedKadar(out s);

            string k;
            bool isKadarCollectionChanged = HasFormChangedKadarCollection(out k);
            if (isKadarChanged == true || isKadarCollectionChanged == true)
            {
                // The period runs from cDataPromqna to KadrovaDoData(cDataPromqna), both written
                // as dd.MM.yyyy, followed by both change descriptions.
                string msg = string.Format("Желаете ли да запазите направените промени за периода {0} - {1}?\n{2}\n{3}", cDataPromqna.ToString("dd.MM.yyyy"), ZPGlobal.Global.kad.KadrovaDoData(cDataPromqna).ToString("dd.MM.yyyy"), s, k);
                DialogResult rezultat = MessageBox.Show(msg, "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rezultat == DialogResult.Yes)
                {
                    if (SaveKad(false))
                    {
                        MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // This is the last statement anyway, so success and failure end the same
                        // way for the caller.
                        return;
                    }
                }
            }
        }

        private void bZatvori_Click(System.Object sender, System.EventArgs e)
        {
            // Close raises FormClosing, which runs the closing checks and the save prompt.
            Close();
        }

        /// <summary>
        /// Toggles new-record mode. The first click saves pending changes and swaps in a blank
        /// record; the second click restores the previous record's index and date.
        /// </summary>
        private void bNov_Click(System.Object sender, System.EventArgs e)
        {
            // The limit check runs before the mode branch. With 5 or more entries in kadList, the
            // click is refused in both modes, including leaving new-record mode.
            if (ZPGlobal.Global.kadList.Count >= 5)
            {
                MessageBox.Show(this, "Демо версията позволява само до 5 служители!", "Демо версия", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The default colour means not in new-record mode, so this branch enters it.
            if (bNov.BackColor == bNovDefaultColor)
            {
                string s;
                bool isKadarChanged = HasFormChangedKadar(out s);

                string k;
                bool isKadarCollectionChanged = HasFormChangedKadarCollection(out k);
                if (isKadarChanged == true || isKadarCollectionChanged == true)
                {
                    DialogResult rezultat = MessageBox.Show("Желаете ли да запазите направените промени?", "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (rezultat == DialogResult.Yes)
                    {
                        // If the save fails, the handler returns and new-record mode is not
                        // entered.
                        if (SaveKad(isKadarChanged))
                        {
                            MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                // PaleGreen is the flag that bZapazi_Click and the else branch below test through
                // bNovDefaultColor.
                bNov.BackColor = Color.PaleGreen;
                // The index and date are kept so the second click can return to this record.
                lastKadIx = ZPGlobal.Global.CurrentKadIx;
                lastDataPromqna = new DateTime(cDataPromqna.Ticks);

                // Moves the date to the first of its month. For example, the 17th of a month
                // becomes the 1st.
                cDataPromqna = new DateTime(cDataPromqna.Year, cDataPromqna.Month, 1);
                // The new collection gets id -1 and the global working month. Its first entry then
                // copies several fields from the current record's first entry, along with
                // palenRabDen and grafik.
                ZPClasses.KadarCollection kadNovo = new ZPClasses.KadarCollection(-1, ZPGlobal.Global.rabMesec);
                kadNovo[0].nkid = ZPGlobal.Global.kad[0].nkid;
                kadNovo[0].nkpd = ZPGlobal.Global.kad[0].nkpd;
                kadNovo[0].kvGrupa = ZPGlobal.Global.kad[0].kvGrupa;
                kadNovo.palenRabDen = ZPGlobal.Global.kad.palenRabDen;
                kadNovo[0].VO = ZPGlobal.Global.kad[0].VO;
                kadNovo.grafik = ZPGlobal.Global.kad.grafik;

                // -1 marks "no stored record current". FormClosing and bZapazi_Click test this
                // value.
                ZPGlobal.Global.CurrentKadIx = -1;
                ZPGlobal.Global.kad = kadNovo;
                FillCbKadChanges();
                EnableForm(true);
                // Actions that need a stored record are disabled while the new one is unsaved.
                bNazUvo.Enabled = false;
                bStariSumi.Enabled = false;
                bIztrii.Enabled = false;
                bTyrsene.Enabled = false;
                bPredishen.Enabled = false;
                bSledvasht.Enabled = false;
                bRaznesi.Enabled = false;
                bRaznesiKad.Enabled = false;
                ((MainForm)Application.OpenForms["MainForm"]).Controls["tbRabMesec"].Enabled = false;
                ((MainForm)Application.OpenForms["MainForm"]).Controls["GlavnoMenu"].Enabled = false;
            }
            else
            {
                // Cancelling new-record mode: restores the remembered index and date, and the form
                // is enabled only if that index is 0 or above.
                bNazUvo.Enabled = true;
                bNov.BackColor = bNovDefaultColor;
                cDataPromqna = new DateTime(lastDataPromqna.Ticks);
                ZPGlobal.Global.CurrentKadIx = lastKadIx;
                if (ZPGlobal.Global.CurrentKadIx > -1)
                {
                    EnableForm(true);
                    FillCbKadChanges();
                }
                else
                {
                    EnableForm(false);
                    FillCbKadChanges();
                }
                ((MainForm)Application.OpenForms["MainForm"]).Controls["tbRabMesec"].Enabled = true;
                ((MainForm)Application.OpenForms["MainForm"]).Controls["GlavnoMenu"].Enabled = true;
            }
            // Runs in both branches, so the form's grafik field always follows Global.kad after a
            // toggle.
            grafik = ZPGlobal.Global.kad.grafik;
        }

        private void FrmKadri_FormClosing(System.Object sender, FormClosingEventArgs e)
        {
            // Mono validates every control before closing, and an empty date box fails its
            // binding there; the checks below decide alone.
            e.Cancel = false;
            // Closing is blocked while staff entries exist but none is current. With an empty
            // kadList, closing is allowed.
            if (ZPGlobal.Global.CurrentKadIx < 0 & ZPGlobal.Global.kadList.Count > 0)
            {
                MessageBox.Show("Не може да затворите кадрова информация, докато не изберете текущ кадър!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }
            string s;
            bool isKadarChanged = HasFormChangedKadar(out s);

            string k;
            bool isKadarCollectionChanged = HasFormChangedKadarCollection(out k);
            if (isKadarChanged == true || isKadarCollectionChanged == true)
            {
                // Yes saves and closes, No closes without saving, and Cancel keeps the form open.
                DialogResult rezultat = MessageBox.Show("Желаете ли да запазите направените промени?\n" + s + "\n" + k, "Кадрова информация", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rezultat == DialogResult.Yes)
                {
                    if (SaveKad(isKadarChanged))
                    {
                        MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = false;
                    }
                    else
                    {
                        MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A failed save keeps the form open so the data is not lost.
                        e.Cancel = true;
                        return;
                    }
                }
                else if (rezultat == DialogResult.No)
                {
                    // The form closes without saving.
                    e.Cancel = false;
                    return;
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// The form's grafik field is replaced only when the dialog returns OK. Any other result
        /// keeps the previous value.
        /// </summary>
        private void bGrafik_Click(System.Object sender, System.EventArgs e)
        {
            FrmGrafik frmGrafik = new FrmGrafik(grafik);
            if (frmGrafik.ShowDialog() == DialogResult.OK)
            {
                grafik = frmGrafik.izbranGrafik;
            }
        }

        /// <summary>
        /// Offers to save pending changes, then steps back through kadList and refreshes the date,
        /// grafik and change list.
        /// </summary>
        private void bPredishen_Click(System.Object sender, System.EventArgs e)
        {
            string s;
            bool isKadarChanged = HasFormChangedKadar(out s);

            string k;
            bool isKadarCollectionChanged = HasFormChangedKadarCollection(out k);
            if (isKadarChanged == true || isKadarCollectionChanged == true)
            {
                // Answering No moves on without saving. If a save is attempted and fails,
                // navigation is cancelled.
                DialogResult rezultat = MessageBox.Show("Желаете ли да запазите направените промени?\n" + s + "\n" + k, "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rezultat == DialogResult.Yes)
                {
                    if (SaveKad(isKadarChanged))
                    {
                        MessageBox.Show("Данните бяха запазени успешно.", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("Грешка при запазване на данните!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            // At index 0 there is nothing earlier, so the index stays put, but the position check
            // below still runs.
            if (ZPGlobal.Global.CurrentKadIx > 0)
            {
                // A positive pokajiUvolneni steps back by exactly one, without filtering.
                if (ZPGlobal.Global.appSettings.pokajiUvolneni > 0)
                {
                    ZPGlobal.Global.CurrentKadIx -= 1;
                }
                else
                {
                    // Otherwise it walks back, skipping entries for which IsUvo returns true at
                    // cDataPromqna. Example: from index 4, with entries 3 and 2 returning true and
                    // entry 1 false, it stops at 1. The loop also stops at 0 whatever IsUvo
                    // returns there.
                    int visibleCount = 0;
                    while (visibleCount < 1 && ZPGlobal.Global.CurrentKadIx > 0)
                    {
                        ZPGlobal.Global.CurrentKadIx -= 1;
                        if (ZPClasses.KadarCollection.IsUvo(ZPGlobal.Global.kadList[ZPGlobal.Global.CurrentKadIx].kadID, cDataPromqna) == false)
                        {
                            visibleCount += 1;
                        }
                    }
                }
                // The date is taken from the first entry of Global.kad after the index change.
                cDataPromqna = ZPGlobal.Global.kad[0].dataPromqna;
                grafik = ZPGlobal.Global.kad.grafik;

                FillCbKadChanges();
            }
            // Scans every entry of Global.kad after any move. The first entry whose dlajnost.Id is
            // negative shows a warning and ends the handler, but navigation has already happened.
            for (int i = 0; i < ZPGlobal.Global.kad.Count; i++)
            {
                if (ZPGlobal.Global.kad[i].dlajnost.Id < 0)
                {
                    MessageBox.Show("Не е въведена длъжност!", "Кадрова информация", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
        }
    }
}
