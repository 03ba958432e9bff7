/*
 * Drives two address forms through their private combo boxes and handlers, repeating the Enter,
 * pick, Leave sequence a user makes so that each Leave handler fills the list below from the
 * choice just made. The employer test saves through the apply handler and checks the stored row
 * with an update that changes nothing. It then opens a fresh form to see the values loaded back.
 * The employee picker test walks district, municipality, settlement and city district in order. A
 * second form is built with a stored address, and the test checks that its lower lists are already
 * filled.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// The lists of districts, municipalities, settlements and city districts (ZPGlobal.AdmEdiniciArrays) in
    /// Параметри > Данни работодател and in Кадри's address picker.
    /// </summary>
    public class AdmEdiniciTests : IClassFixture<FirmaDB>
    {
        /// <summary>
        /// The company database from the class fixture; xUnit makes one instance and hands it to
        /// every test of the class.
        /// </summary>
        readonly FirmaDB db;

        public AdmEdiniciTests(FirmaDB db)
        {
            this.db = db;
        }

        static string[] Texts(ComboBox cb)
        {
            // GetItemText renders each item as the combo box displays it, so the tests compare
            // items by their shown text whatever their type.
            return cb.Items.Cast<object>().Select(i => cb.GetItemText(i)).ToArray();
        }

        // Данни работодател: the town and city district picked are saved to danni_rab and shown again.
        [Fact]
        public void EmployerAddressIsSavedAndShownAgain()
        {
            using (FrmDanniRab frm = new FrmDanniRab())
            {
                // Dialogs.Closing returns the texts of the message boxes shown while the action
                // runs, so an empty list means loading raised no message.
                Assert.Empty(Dialogs.Closing(() => frm.Show()));
                ComboBox cbNasm = Forms.Field<ComboBox>(frm, "cbNasm");
                // Enter is called before the pick and Leave after it, as moving focus would; the
                // city district list is checked only after Leave.
                Forms.Click(frm, "cbNasm_Enter");
                cbNasm.SelectedIndex = Texts(cbNasm).ToList().IndexOf("Варна");
                Forms.Click(frm, "cbNasm_Leave");
                ComboBox cbRaion = Forms.Field<ComboBox>(frm, "cbRaion");
                // The leading empty item lets the city district stay blank, so index 2 below picks
                // Приморски, the second named district.
                Assert.Equal(new[] { "", "Одесос", "Приморски", "Младост", "Владислав Варненчик", "Аспарухово" }, Texts(cbRaion));
                cbRaion.SelectedIndex = 2;
                Forms.Field<TextBox>(frm, "eAdrReg").Text = "ул. Морска 5";
                Forms.Click(frm, "bApply_Click");
            }
            // The update changes nothing but returns the number of matching rows, so 1 proves that
            // exactly one danni_rab row holds all three saved values.
            Assert.Equal(1, db.Exec("update danni_rab set dr_pk = dr_pk where dr_nasm = @p0 and dr_raion = @p1 and dr_adres_reg = @p2", "Варна", "Приморски", "ул. Морска 5"));
            // A new form instance must load the values from the database rather than from the
            // first form's controls.
            using (FrmDanniRab frm = new FrmDanniRab())
            {
                Assert.Empty(Dialogs.Closing(() => frm.Show()));
                Assert.Equal("Варна", Forms.Field<ComboBox>(frm, "cbNasm").Text);
                Assert.Equal("Приморски", Forms.Field<ComboBox>(frm, "cbRaion").Text);
                Assert.Equal("ул. Морска 5", Forms.Field<TextBox>(frm, "eAdrReg").Text);
            }
        }

        // Кадри > Промени...: each list is filled from the choice above it, and a stored address opens with its lists.
        [Fact]
        public void AddressPickerOffersEachListFromTheChoiceAbove()
        {
            // Items carry the name padded with spaces, a bar and a number, so comparisons use the
            // whole text; the same string is expected at district, municipality and settlement
            // level.
            const string plovdiv = "Пловдив               |56784";
            using (FrmKadriNasm frm = new FrmKadriNasm("", "", "", ""))
            {
                Assert.Empty(Dialogs.Closing(() => frm.Show()));
                ComboBox cbOblast = Forms.Field<ComboBox>(frm, "cbOblast"), cbObstina = Forms.Field<ComboBox>(frm, "cbObstina"),
                    cbNasm = Forms.Field<ComboBox>(frm, "cbNasm"), cbRaion = Forms.Field<ComboBox>(frm, "cbRaion");
                Forms.Click(frm, "cbOblast_Enter");
                cbOblast.Text = plovdiv;
                Forms.Click(frm, "cbOblast_Leave");
                Assert.Equal(19, cbObstina.Items.Count);
                Assert.Contains("Асеновград            |00702", Texts(cbObstina));
                Forms.Click(frm, "cbObstina_Enter");
                cbObstina.SelectedIndex = Texts(cbObstina).ToList().IndexOf(plovdiv);
                Forms.Click(frm, "cbObstina_Leave");
                // The settlement list holds only the blank entry and the town of the chosen
                // municipality.
                Assert.Equal(new[] { "", plovdiv }, Texts(cbNasm));
                Forms.Click(frm, "cbNasm_Enter");
                cbNasm.SelectedIndex = 1;
                Forms.Click(frm, "cbNasm_Leave");
                Assert.Equal(new[] { "", "Централен", "Източен", "Западен", "Северен", "Южен", "Тракия" }, Texts(cbRaion));
                cbRaion.SelectedIndex = 6;
                Forms.Click(frm, "bOk_Click");
                Assert.Equal(new[] { plovdiv, plovdiv, plovdiv, "Тракия" }, new[] { frm.oblast, frm.obstina, frm.nasm, frm.raion });
            }
            // Constructor arguments preselect a stored address, and no Enter or Leave handlers are
            // called, so the 25 city districts must come from loading alone.
            using (FrmKadriNasm frm = new FrmKadriNasm("София-град            |68134", "Столична              |68134", "София                 |68134", "Лозенец"))
            {
                Assert.Empty(Dialogs.Closing(() => frm.Show()));
                Assert.Equal("Столична              |68134", Forms.Field<ComboBox>(frm, "cbObstina").Text);
                Assert.Equal("София                 |68134", Forms.Field<ComboBox>(frm, "cbNasm").Text);
                ComboBox cbRaion = Forms.Field<ComboBox>(frm, "cbRaion");
                Assert.Equal(25, cbRaion.Items.Count);
                Assert.Equal("Лозенец", cbRaion.Text);
            }
        }
    }
}
