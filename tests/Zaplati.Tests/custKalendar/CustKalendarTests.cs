/*
 * Tests of the custKalendar controls. Each test puts a CustKalendar or Edit_DateTimePicker on a
 * shown form through Shown. It then drives the control through its public members, or through its
 * private denClick handler for a day click, and checks the per-day codes read back from
 * MesecDniMasiv or MesecDni. Each test closes the host form at its end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using custKalendar;
using Xunit;

namespace Zaplati.Tests.custKalendarTests
{
    public class CustKalendarTests
    {
        /// <summary>
        /// Puts the control on a new form, shows it and pumps messages once so its load and layout
        /// handlers have run before the test reads it; returns the same control.
        /// </summary>
        static T Shown<T>(T control) where T : Control
        {
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void MonthFromWeekdaysMarksWeekendsAndSixDayWeekTurnsSaturdayIntoWorkday()
        {
            // June 2026: the 1st is a Monday, the 6th a Saturday, the 7th a Sunday.
            var k = Shown(new CustKalendar(new DateTime(2026, 6, 15), 0, 5));
            // Index i is day i+1; with 5 as the third argument, weekdays get "*" and the weekend
            // "-".
            string[] dni = k.MesecDniMasiv;
            Assert.Equal(30, dni.Length);
            Assert.Equal("*", dni[0]);
            Assert.Equal("-", dni[5]);
            Assert.Equal("-", dni[6]);
            // The constructor was given the 15th, yet mesec reads the 1st of the month.
            Assert.Equal(new DateTime(2026, 6, 1), k.mesec);
            // A six-day week recomputes the days: Saturday (index 5) becomes "*", Sunday stays
            // "-".
            k.rabSedm = 6;
            Assert.Equal("*", k.MesecDniMasiv[5]);
            Assert.Equal("-", k.MesecDniMasiv[6]);
            k.FindForm().Close();
        }

        [Fact]
        public void SmeniMesecRefusesWrongDayCountAndBadCodesAndKeepsTheMonth()
        {
            var k = Shown(new CustKalendar(new DateTime(2026, 2, 1), 0, 5));
            // Two entries for March's 31 days are refused.
            Assert.False(k.SmeniMesec(new DateTime(2026, 3, 1), "*;*;", 5));
            string week = string.Concat(System.Linq.Enumerable.Repeat("*;", 27));
            // 27 codes plus a first one make 28, February 2026's day count, but "7" as that first
            // code is refused, and the month stays February.
            Assert.False(k.SmeniMesec(new DateTime(2026, 2, 1), "7;" + week, 5));
            Assert.Equal(new DateTime(2026, 2, 1), k.mesec);
            string dni = "$;" + week;
            // The same count with "$" first is accepted, and MesecDni returns the string as given,
            // trailing separator included.
            Assert.True(k.SmeniMesec(new DateTime(2026, 2, 1), dni, 5));
            Assert.Equal(dni, k.MesecDni);
            k.FindForm().Close();
        }

        [Fact]
        public void OpredeliDniClipsThePeriodToTheMonthAndRefusesAPeriodOutsideIt()
        {
            var k = Shown(new CustKalendar(new DateTime(2026, 6, 1), 0, 5));
            // May 20 to June 2 is clipped to June 1–2: those two days become "-", the 3rd keeps
            // "*", and 0 is the success result.
            Assert.Equal(0, k.OpredeliDni(new DateTime(2026, 5, 20), new DateTime(2026, 6, 2), -1));
            Assert.Equal("-", k.MesecDniMasiv[0]);
            Assert.Equal("-", k.MesecDniMasiv[1]);
            Assert.Equal("*", k.MesecDniMasiv[2]);
            Assert.Equal(-1, k.OpredeliDni(new DateTime(2026, 7, 1), new DateTime(2026, 7, 3), -1));
            // Positive codes are refused outside mode 1.
            Assert.Equal(-1, k.OpredeliDni(new DateTime(2026, 6, 3), new DateTime(2026, 6, 3), 4));
            k.FindForm().Close();
        }

        [Fact]
        public void ModeOneKeepsHourSuffixesAndReplacesThemWithAPositiveCode()
        {
            // In mode 1 the day string is taken as given: day 1 is "*8" and the other 29 days are
            // "-".
            string dni = "*8;" + string.Concat(System.Linq.Enumerable.Repeat("-;", 29));
            var k = Shown(new CustKalendar(new DateTime(2026, 6, 1), 1, dni));
            Assert.Equal("*8", k.MesecDniMasiv[0]);
            // Code 4 over June 1–2 keeps each day's type mark and sets its suffix to 4, so "*8"
            // becomes "*4" and "-" becomes "-4".
            Assert.Equal(0, k.OpredeliDni(new DateTime(2026, 6, 1), new DateTime(2026, 6, 2), 4));
            Assert.Equal("*4", k.MesecDniMasiv[0]);
            Assert.Equal("-4", k.MesecDniMasiv[1]);
            k.FindForm().Close();
        }

        [Fact]
        public void DayStringThatFailsTheCheckGivesTheMonthFromWeekdays()
        {
            // Two entries for a 30-day month fail the check, so the weekday pattern is used
            // instead.
            var k = Shown(new CustKalendar(new DateTime(2026, 6, 1), 1, "*;*;"));
            Assert.Equal(30, k.MesecDniMasiv.Length);
            Assert.Equal("*", k.MesecDniMasiv[0]);
            Assert.Equal("-", k.MesecDniMasiv[5]);
            k.FindForm().Close();
        }

        [Fact]
        public void ClickingADayCyclesItsTypeAndRaisesPromenenDen()
        {
            var k = Shown(new CustKalendar(new DateTime(2026, 6, 1), 0, 5));
            int raised = 0;
            k.PromenenDen += (s, e) => raised++;
            Label den1 = null;
            // The day labels sit one level down in the control's children; day 1's text starts
            // with "01(".
            foreach (Control c in k.Controls)
                foreach (Control l in c.Controls)
                    if (l is Label && l.Text.StartsWith("01(")) den1 = (Label)l;
            Assert.NotNull(den1);
            var click = typeof(CustKalendar).GetMethod("denClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Day 1 starts as "*"; each click moves to the next type, the fourth one back to "*",
            // and each click raises PromenenDen once.
            string[] expected = { "=", "-", "$", "*" };
            foreach (string e in expected)
            {
                click.Invoke(k, new object[] { den1, EventArgs.Empty });
                Assert.Equal(e, k.MesecDniMasiv[0]);
            }
            Assert.Equal(4, raised);
            k.FindForm().Close();
        }

        [Fact]
        public void EditDateTimePickerShowsNullDateAsEmptyAndClearingStoresIt()
        {
            var p = Shown(new Edit_DateTimePicker());
            p.data = new DateTime(2026, 3, 5);
            Application.DoEvents();
            // The date is shown as day-month-year with dashes and "г." after it.
            Assert.Equal("05-03-2026г.", p.text);
            Assert.Equal(new DateTime(2026, 3, 5), p.data);
            p.text = "";
            Application.DoEvents();
            // Cleared text stores 1753-01-01 as the date, and the text stays empty.
            Assert.Equal(new DateTime(1753, 1, 1), p.data);
            Assert.Equal("", p.text);
            p.FindForm().Close();
        }
    }
}
