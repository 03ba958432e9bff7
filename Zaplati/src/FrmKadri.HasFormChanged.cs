using System;

namespace Zaplati
{
    partial class FrmKadri
    {
        /// <summary>
        /// Compares the loaded record fKad with the form controls and returns true if any field
        /// differs. prPole collects an "old value / new value" block for each changed field, for
        /// the confirmation text and the log.
        /// </summary>
        private bool HasFormChangedKadar(out string prPole)
        {
            prPole = "";
            bool rez = false;
            // A disabled form reports no change and an empty prPole, because nothing on it can
            // have been edited.
            if (!formEnabled) { return false; }

            int kvg = 0;
            // Items after index 0 must start with a two-digit group number, e.g. "03 ..." gives 3.
            // Index 0 or no selection means group 0.
            if (cbKvGrupa.SelectedIndex > 0) { kvg = int.Parse(cbKvGrupa.Text.Substring(0, 2)); }

            // If the text does not parse, the stored value is kept, so an unreadable entry is not
            // reported as a change.
            decimal otv = fKad.osnTrudovoVazn;
            try { otv = decimal.Parse(eOTVazn.Text); }
            catch { }

            // Same fallback as above: text that does not parse counts as unchanged.
            float rd = fKad.prodRabDen;
            try { rd = float.Parse(eRabDen.Text); }
            catch { }



            if (fKad.slNo != eSlNo.Text) { prPole += string.Format("\r\nСлужебен номер:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.slNo, eSlNo.Text); rez = true; }
            if (fKad.ime != eIme.Text) { prPole += string.Format("\r\nИме:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.ime, eIme.Text); rez = true; }
            // Only the Id built from the text is compared, so a text edit that resolves to the
            // same Id is not a change.
            if (fKad.dlajnost.Id != (new ZPClasses.Dlajnost(eDlajnost.Text)).Id) { prPole += string.Format("\r\nДлъжност:\r\n   стара стойност {0}. {1}\r\n   нова стойност  {2}. {3}", fKad.dlajnost.Id, fKad.dlajnost.ime, (new ZPClasses.Dlajnost(eDlajnost.Text)).Id, eDlajnost.Text); rez = true; }
            if (fKad.egn != eEgn.Text) { prPole += string.Format("\r\nЕГН:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.egn, eEgn.Text); rez = true; }
            if (fKad.lnch != ckbEgn.Checked) { prPole += string.Format("\r\nЕГН или ЛНЧ:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.lnch ? "ЛНЧ" : "ЕГН", ckbEgn.Checked ? "ЛНЧ" : "ЕГН"); rez = true; }
            // The comparison uses edtpRD.data, while the message shows dateTimePicker.Value.
            if (fKad.dataRChujd != edtpRD.data) { prPole += string.Format("\r\nДата на раждане:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.dataRChujd.ToShortDateString(), edtpRD.dateTimePicker.Value.ToShortDateString()); rez = true; }
            // The stored value is the combo's index, so reordering the items in cbPol changes what
            // a stored value means.
            if (fKad.pol != cbPol.SelectedIndex) { prPole += string.Format("\r\nПол:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.pol, cbPol.SelectedIndex); rez = true; }
            if (fKad.email != eEmail.Text) { prPole += string.Format("\r\nЕлектронна поща:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.email, eEmail.Text); rez = true; }
            if (fKad.adres != eAdres.Text) { prPole += string.Format("\r\nАдрес:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.adres, eAdres.Text); rez = true; }
            if (fKad.PK != ePK.Text) { prPole += string.Format("\r\nПощенски код:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.PK, ePK.Text); rez = true; }

            // The locality, region and municipality are compared with the eNasmTmp, eOblastTmp and
            // eObstinaTmp fields, not with the text of the controls.
            if (fKad.nasm != eNasmTmp) { prPole += string.Format("\r\nНаселено място:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.nasm, eNasmTmp); rez = true; }
            if (fKad.oblast != eOblastTmp) { prPole += string.Format("\r\nОбласт:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.oblast, eOblastTmp); rez = true; }
            if (fKad.obstina != eObstinaTmp) { prPole += string.Format("\r\nОбщина:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.obstina, eObstinaTmp); rez = true; }
            if (fKad.raion != eRaion.Text) { prPole += string.Format("\r\nРайон:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.raion, eRaion.Text); rez = true; }

            if (fKad.adresChujbina != eAdresChujb.Text) { prPole += string.Format("\r\nАдрес в чужбина:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.adresChujbina, eAdresChujb.Text); rez = true; }
            if (fKad.strana != cbStrana.Text) { prPole += string.Format("\r\nСтрана:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.strana, cbStrana.Text); rez = true; }
            if (fKad.obrazovanie != eObrazovanie.Text) { prPole += string.Format("\r\nОбразование:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.obrazovanie, eObrazovanie.Text); rez = true; }

            if (fKad.LKIzdadenaNa != edtpLKIzd.data) { prPole += string.Format("\r\nДата на издаване на лична карта:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.LKIzdadenaNa.ToShortDateString(), edtpLKIzd.dateTimePicker.Value.ToShortDateString()); rez = true; }
            if (fKad.LKIzdadenaOt != eLKOt.Text) { prPole += string.Format("\r\nЛична карта издадена от:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.LKIzdadenaOt, eLKOt.Text); rez = true; }
            if (fKad.LKNomer != eLKN.Text) { prPole += string.Format("\r\nНомер на лична карта:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.LKNomer, eLKN.Text); rez = true; }
            if (fKad.bezSO != ckbBezSO.Checked) { prPole += string.Format("\r\nБез СО:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.bezSO, ckbBezSO.Text); rez = true; }
            if (fKad.VO.kodIme != cbVO.Text) { prPole += string.Format("\r\nВид осигурен:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.VO.kodIme, cbVO.Text); rez = true; }


            // oid is compared as text against the trimmed entry, so leading and trailing spaces
            // are ignored.
            if (fKad.oid.ToString() != eOID.Text.Trim()) { prPole += string.Format("\r\nОИД:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.oid.ToString(), eOID.Text.Trim()); rez = true; }
            if (fKad.nkid.kodIme != eNKID.Text) { prPole += string.Format("\r\nКод по КИД:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.nkid.kodIme, eNKID.Text); rez = true; }
            if (fKad.nkpd.kodIme != eNKPD.Text) { prPole += string.Format("\r\nКод по НКП:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.nkpd.kodIme, eNKPD.Text); rez = true; }
            if (fKad.kvGrupa.nom != kvg) { prPole += string.Format("\r\nКвалификационна група:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.kvGrupa.nom, kvg); rez = true; }
            if (fKad.prodRabDen != rd) { prPole += string.Format("\r\nНомер на лична карта:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.prodRabDen, rd); rez = true; }
            if (fKad.proekt != eProekt.Text) { prPole += string.Format("\r\nПроект:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.proekt, eProekt.Text); rez = true; }
            // Like pol, Klasove and sisZap hold the combo index.
            if (fKad.Klasove != cbKlasove.SelectedIndex) { prPole += string.Format("\r\nКласове:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.Klasove, cbKlasove.SelectedIndex); rez = true; }
            if (fKad.sisZap != cbSysZap.SelectedIndex) { prPole += string.Format("\r\nСистема на заплащане:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.sisZap, cbSysZap.Text); rez = true; }

            if (fKad.IBAN != eIBAN.Text) { prPole += string.Format("\r\nIBAN:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.IBAN, eIBAN.Text); rez = true; }
            if (fKad.noiIBAN != eNoiIBAN.Text) { prPole += string.Format("\r\nIBAN за НОИ:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.noiIBAN, eNoiIBAN.Text); rez = true; }
            if (fKad.noiBic != eBic.Text) { prPole += string.Format("\r\nBIC за НОИ:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.noiBic, eBic.Text); rez = true; }
            if (fKad.noiDekl != ckbNoiDekl.Checked) { prPole += string.Format("\r\nДеклариран IBAN за НОИ:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.noiDekl ? "Деклариран" : "Не е деклариран", ckbNoiDekl.Checked ? "Деклариран" : "Не е деклариран"); rez = true; }

            if (fKad.nomerDogovor != eDogN.Text) { prPole += string.Format("\r\nНомер на договор:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.nomerDogovor, eDogN.Text); rez = true; }
            if (fKad.dataDogovor != edtpDogData.data) { prPole += string.Format("\r\nДата договор:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.dataDogovor.ToShortDateString(), edtpDogData.dateTimePicker.Value.ToShortDateString()); rez = true; }
            if (fKad.srokDogovor != edtpDogSrok.data) { prPole += string.Format("\r\nСрок на договора:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.srokDogovor.ToShortDateString(), edtpDogSrok.dateTimePicker.Value.ToShortDateString()); rez = true; }
            // Only the two-digit code is compared. For example, osn 5 formats as "05" and matches
            // text "05. ...", so edits after the code do not count. Text shorter than two
            // characters is read as "00".
            if (fKad.osnovanieDogovor.osn.ToString("00") != (eDogOsn.Text.Length >= 2 ? eDogOsn.Text.Substring(0, 2) : "00")) { prPole += string.Format("\r\nОснование на договор:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.osnovanieDogovor.kodSTekst, eDogOsn.Text); rez = true; }
            if (fKad.osnTrudovoVazn != otv) { prPole += string.Format("\r\nОсновно трудово възнаграждение:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.osnTrudovoVazn, otv); rez = true; }
            if (fKad.nomerDopSporaz != eDopSporazN.Text) { prPole += string.Format("\r\nНомер на доп. споразумение:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.nomerDopSporaz, eDopSporazN.Text); rez = true; }
            if (fKad.dopSporazumenie != edtpDopSporazData.data) { prPole += string.Format("\r\nДата на допълнително споразумение:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.dopSporazumenie.ToShortDateString(), edtpDopSporazData.dateTimePicker.Value.ToShortDateString()); rez = true; }
            if (fKad.uvoOsnovanie.kodIme != cbUvoOsn.Text) { prPole += string.Format("\r\nОснование за уволнение:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.uvoOsnovanie.kodIme, cbUvoOsn.Text); rez = true; }

            if (fKad.ZapN != eZapN.Text) { prPole += string.Format("\r\nНомер на заповед:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.ZapN, eZapN.Text); rez = true; }
            if (fKad.ZapData != edtpZapData.data) { prPole += string.Format("\r\nДата на заповед:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.ZapData.ToShortDateString(), edtpZapData.dateTimePicker.Value.ToShortDateString()); rez = true; }
            if (fKad.ZapSrok != edtpZapSrok.data) { prPole += string.Format("\r\nСрок на заповед:\r\n   стара стойност {0}\r\n   нова стойност  {1}", fKad.ZapSrok.ToShortDateString(), edtpZapSrok.dateTimePicker.Value.ToShortDateString()); rez = true; }

            return rez;
        }

        /// <summary>
        /// Same check for the fields kept on the monthly collection (OwnerCollection): service
        /// periods, full working day, schedule and notes. It follows the same rules as
        /// HasFormChangedKadar.
        /// </summary>
        private bool HasFormChangedKadarCollection(out string prPole)
        {
            prPole = "";
            bool rez = false;
            if (!formEnabled) { return false; }

            // As in the record check, unparseable text falls back to the stored value.
            float prd = fKad.OwnerCollection.palenRabDen;
            try { prd = float.Parse(ePalenRabDen.Text); }
            catch { }

            float osch = fKad.OwnerCollection.osStajChas;
            try { osch = float.Parse(eOsStajChas.Text); }
            catch { }

            int osd = fKad.OwnerCollection.osStajDni;
            try { osd = Int32.Parse(eOsStajDen.Text); }
            catch { }
            int osm = fKad.OwnerCollection.osStajMes;
            try { osm = Int32.Parse(eOsStajMes.Text); }
            catch { }
            int osg = fKad.OwnerCollection.osStajGod;
            try { osg = Int32.Parse(eOsStajGod.Text); }
            catch { }

            float ospmes = fKad.OwnerCollection.osStajChasPMes;
            try { ospmes = float.Parse(eOsStajPMes.Text); }
            catch { }

            int trsdni = fKad.OwnerCollection.trStajDni;
            try { trsdni = int.Parse(eTrStajKlasDen.Text); }
            catch { }
            int trsmes = fKad.OwnerCollection.trStajMes;
            try { trsmes = int.Parse(eTrStajKlasMes.Text); }
            catch { }
            int trsgod = fKad.OwnerCollection.trStajGod;
            try { trsgod = int.Parse(eTrStajKlasGod.Text); }
            catch { }

            int trsmdni = fKad.OwnerCollection.trStajDniPMes;
            try { trsmdni = int.Parse(eTrStajPMes.Text); }
            catch { }

            int trspdni = fKad.OwnerCollection.trStajPredprDni;
            try { trspdni = int.Parse(eTrStajPredprDen.Text); }
            catch { }
            int trspmes = fKad.OwnerCollection.trStajPredprMes;
            try { trspmes = int.Parse(eTrStajPredprMes.Text); }
            catch { }
            int trspgod = fKad.OwnerCollection.trStajPredprGod;
            try { trspgod = int.Parse(eTrStajPredprGod.Text); }
            catch { }

            int trssdni = fKad.OwnerCollection.trStajSisDni;
            try { trssdni = int.Parse(eTrStajSysDen.Text); }
            catch { }
            int trssmes = fKad.OwnerCollection.trStajSisMes;
            try { trssmes = int.Parse(eTrStajSysMes.Text); }
            catch { }
            int trssgod = fKad.OwnerCollection.trStajSisGod;
            try { trssgod = int.Parse(eTrStajSysGod.Text); }
            catch { }


            // This block starts with "\n" rather than "\r\n".
            if (fKad.OwnerCollection.osStajChas != osch) { prPole += string.Format("\nОсигурителен стаж часове:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.osStajChas, osch); rez = true; }
            if (fKad.OwnerCollection.osStajDni != osd) { prPole += string.Format("\r\nОсигурителен стаж дни:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.osStajDni, osd); rez = true; }
            if (fKad.OwnerCollection.osStajMes != osm) { prPole += string.Format("\r\nОсигурителен стаж месеци:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.osStajMes, osm); rez = true; }
            if (fKad.OwnerCollection.osStajGod != osg) { prPole += string.Format("\r\nОсигурителен стаж години:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.osStajGod, osg); rez = true; }
            if (fKad.OwnerCollection.osStajChasPMes != ospmes) { prPole += string.Format("\r\nОсигурителен стаж предходен месец:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.osStajChasPMes, ospmes); rez = true; }
            if (fKad.OwnerCollection.palenRabDen != prd) { prPole += string.Format("\r\nПълен работен ден:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.palenRabDen, prd); rez = true; }
            if (fKad.OwnerCollection.trStajDni != trsdni) { prPole += string.Format("\r\nТрудов стаж дни:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajDni, trsdni); rez = true; }
            if (fKad.OwnerCollection.trStajMes != trsmes) { prPole += string.Format("\r\nТрудов стаж месеци:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajMes, trsmes); rez = true; }
            if (fKad.OwnerCollection.trStajGod != trsgod) { prPole += string.Format("\r\nТрудов стаж години:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajGod, trsgod); rez = true; }
            if (fKad.OwnerCollection.trStajDniPMes != trsmdni) { prPole += string.Format("\r\nТрудов стаж предходен месец:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajDniPMes, trsmdni); rez = true; }
            if (fKad.OwnerCollection.trStajPredprDni != trspdni) { prPole += string.Format("\r\nТрудов стаж в предпр. дни:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajPredprDni, trspdni); rez = true; }
            if (fKad.OwnerCollection.trStajPredprMes != trspmes) { prPole += string.Format("\r\nТрудов стаж в предпр. месеци:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajPredprMes, trspmes); rez = true; }
            if (fKad.OwnerCollection.trStajPredprGod != trspgod) { prPole += string.Format("\r\nТрудов стаж в предпр. години:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajPredprGod, trspgod); rez = true; }
            if (fKad.OwnerCollection.trStajSisDni != trssdni) { prPole += string.Format("\r\nТрудов стаж в системата дни:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajSisDni, trssdni); rez = true; }
            if (fKad.OwnerCollection.trStajSisMes != trssmes) { prPole += string.Format("\r\nТрудов стаж в системата месеци:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajSisMes, trssmes); rez = true; }
            if (fKad.OwnerCollection.trStajSisGod != trssgod) { prPole += string.Format("\r\nТрудов стаж в системата години:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.trStajSisGod, trssgod); rez = true; }

            if (grafik.gr_id != ZPGlobal.Global.kad.grafik.gr_id) { prPole += string.Format("\r\nГрафик:\r\n стара стойност {0}\r\n нова стойност {1}", fKad.OwnerCollection.grafik.gr_id, ZPGlobal.Global.kad.grafik.gr_id); rez = true; }

            // Only the fact that the notes changed is reported, without their text.
            if (fKad.OwnerCollection.belejki != eBelejka.Text) { prPole += string.Format("\r\nПроменени бележки."); rez = true; }

            return rez;
        }

        /// <summary>
        /// Switches every editable control and the action buttons together. It also sets
        /// formEnabled, which both change checks read: with false they always return no change.
        /// </summary>
        private void EnableForm(bool enabled)
        {
            formEnabled = enabled;

            eSlNo.Enabled = enabled;
            eIme.Enabled = enabled;
            eDlajnost.Enabled = enabled;
            ckbEgn.Enabled = enabled;
            eEgn.Enabled = enabled;
            cbPol.Enabled = enabled;
            eObrazovanie.Enabled = enabled;
            eLKN.Enabled = enabled;
            edtpLKIzd.Enabled = enabled;
            eLKOt.Enabled = enabled;
            edtpRD.Enabled = enabled;
            ePK.Enabled = enabled;

            eOblast.Enabled = enabled;
            eObstina.Enabled = enabled;
            eNasm.Enabled = enabled;
            eRaion.Enabled = enabled;
            eAdres.Enabled = enabled;
            cbStrana.Enabled = enabled;
            eAdresChujb.Enabled = enabled;
            eEmail.Enabled = enabled;
            eNaz.Enabled = enabled;
            eUvo.Enabled = enabled;
            cbUvoOsn.Enabled = enabled;
            eProekt.Enabled = enabled;
            ckbBezSO.Enabled = enabled;
            cbVO.Enabled = enabled;
            cbGVO.Enabled = enabled;
            cbGVD.Enabled = enabled;
            eIBAN.Enabled = enabled;
            eNoiIBAN.Enabled = enabled;
            eBic.Enabled = enabled;
            ckbNoiDekl.Enabled = enabled;
            cbSysZap.Enabled = enabled;
            cbKlasove.Enabled = enabled;
            eNKID.Enabled = enabled;
            cbKvGrupa.Enabled = enabled;
            eNKPD.Enabled = enabled;
            eRabDen.Enabled = enabled;
            ePalenRabDen.Enabled = enabled;

            eOsStajGod.Enabled = enabled;
            eOsStajMes.Enabled = enabled;
            eOsStajDen.Enabled = enabled;
            eOsStajChas.Enabled = enabled;

            eTrStajKlasGod.Enabled = enabled;
            eTrStajKlasMes.Enabled = enabled;
            eTrStajKlasDen.Enabled = enabled;

            eTrStajSysGod.Enabled = enabled;
            eTrStajSysMes.Enabled = enabled;
            eTrStajSysDen.Enabled = enabled;

            eTrStajPredprGod.Enabled = enabled;
            eTrStajPredprMes.Enabled = enabled;
            eTrStajPredprDen.Enabled = enabled;

            eOsStajPMes.Enabled = enabled;
            eTrStajPMes.Enabled = enabled;

            eDogOsn.Enabled = enabled;
            eDogN.Enabled = enabled;
            eDopSporazN.Enabled = enabled;
            eOTVazn.Enabled = enabled;
            edtpDogData.Enabled = enabled;
            edtpDopSporazData.Enabled = enabled;
            edtpDogSrok.Enabled = enabled;
            bStariSumi.Enabled = enabled;
            bIztrii.Enabled = enabled;
            bTyrsene.Enabled = enabled;
            bPredishen.Enabled = enabled;
            bSledvasht.Enabled = enabled;

            bRaznesi.Enabled = enabled;
            bRaznesiKad.Enabled = enabled;
            bChange.Enabled = enabled;

            bDlajnost.Enabled = enabled;
            cbKadChanges.Enabled = enabled;
            bGrafik.Enabled = enabled;

            bDogOsn.Enabled = enabled;
            bUvoOsn.Enabled = enabled;
            bNazUvo.Enabled = enabled;
            eZapN.Enabled = enabled;
            edtpZapData.Enabled = enabled;
            edtpZapSrok.Enabled = enabled;
        }

    }
}
