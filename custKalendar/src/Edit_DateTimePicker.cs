/*
 * A user control that pairs a text box with a DateTimePicker so that a date can be shown as empty.
 * The text box is data-bound to the picker's Value, and DataToString shows any date at or before
 * the null date dNulevaData as empty text. Clearing the text sets the value back to that null
 * date, and opening the dropdown on a null value jumps to today. dDefNulData keeps the
 * constructor's null date, which is copied back into dNulevaData on every picker value change.
 */
namespace custKalendar {
    using System;
    using System.Windows.Forms;

    public partial class Edit_DateTimePicker : System.Windows.Forms.UserControl {
        /// <summary>
        /// Last date set through data or formatted by the binding.
        /// </summary>
        private System.DateTime dData;
        private System.DateTime dNulevaData;
        /// <summary>
        /// Null date given to the constructor; dNulevaData is reset to it whenever the picker value
        /// changes.
        /// </summary>
        private System.DateTime dDefNulData;

        private void DataToString(object sender, System.Windows.Forms.ConvertEventArgs e) {
            if (e.DesiredType != typeof(string)) return;
            this.dData = (DateTime)e.Value;
            if(this.dData <= this.dNulevaData) e.Value = "";
            else e.Value = ((DateTime)e.Value).ToString("dd-MM-yyyyг.");
        }

        private void eData_TextChanged(object sender, System.EventArgs e) {
            // An emptied box resets the value to the null date, which the formatter then shows as
            // empty.
            if(this.eData.Text == "") this.data = this.dNulevaData;
        }

        private void dtpData_ValueChanged(object sender, System.EventArgs e) {
            this.dNulevaData = this.dDefNulData;
        }

        /// <summary>
        /// While the value is still the null date, opening the dropdown moves it to today and sends
        /// Escape to close the dropdown.
        /// </summary>
        private void dtpData_DropDown(object sender, System.EventArgs e) {
            if(this.dtpData.Value <= this.dNulevaData) {
                this.dtpData.Value = System.DateTime.Today;
                this.dtpData.Refresh();
                System.Windows.Forms.SendKeys.Send("{ESC}");
            }
        }

        public Edit_DateTimePicker() {
            InitializeComponent();

            // The binding is made before any value is set, so the first value already goes through
            // DataToString.
            this.eData.DataBindings.Add("Text", this.dtpData, "Value").Format += 
                new ConvertEventHandler(this.DataToString);
            this.dDefNulData = this.dNulevaData = new DateTime(1753, 1, 1);
            this.dtpData.Value = DateTime.Today;
        }

        public Edit_DateTimePicker(System.DateTime Data) {
            InitializeComponent();
            this.eData.DataBindings.Add("Text", this.dtpData, "Value").Format +=
                new ConvertEventHandler(this.DataToString);
            this.dData = Data;
            this.dDefNulData = this.dNulevaData = new DateTime(1753, 1, 1);
            this.data = Data;
        }

        public Edit_DateTimePicker(System.DateTime Data, System.DateTime nuleva) {
            InitializeComponent();
            this.eData.DataBindings.Add("Text", this.dtpData, "Value").Format +=
                new ConvertEventHandler(this.DataToString);
            this.dData = Data;
            this.dDefNulData = this.dNulevaData = nuleva;
            this.data = Data;
        }

        public System.DateTime data {
            get { return this.dData; }
            set {
                // default(DateTime) is replaced with the same earliest date the constructors use
                // as the null date. The picker throws if the value lies outside minDate and
                // maxDate.
                if(value == default(DateTime)) value = new DateTime(1753, 1, 1);
                this.dData = dtpData.Value = value; 
            }
        }

        public System.DateTime nulevaData {
            get { return this.dNulevaData; }
            // A value set here lasts only until the picker's value next changes, when
            // dtpData_ValueChanged restores the constructor's null date.
            set { this.dNulevaData = value; }
        }

        public System.DateTime minDate {
            get { return this.dtpData.MinDate; }
            set { this.dtpData.MinDate = value; }
        }

        public System.DateTime maxDate {
            get { return this.dtpData.MaxDate; }
            set { this.dtpData.MaxDate = value; }
        }

        public string text {
            get { return this.eData.Text; }
            set { this.eData.Text = value; }
        }

        public System.Windows.Forms.DateTimePicker dateTimePicker {
            get { return this.dtpData; }
        }

        public System.Windows.Forms.TextBox textBox {
            get { return this.eData; }
        }
}
}
