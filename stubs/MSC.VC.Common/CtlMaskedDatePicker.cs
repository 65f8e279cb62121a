// Stand-in for the vendor's common library MSC.VC.Common: the masked date box (mm/dd/yyyy typed or
// picked from a calendar, with a clear button); empty until a date is set.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace MSC.VC.Common
{
    public class CtlMaskedDatePicker : UserControl
    {
        public enum DateTimeFormatType { dtMM_DD_YYYY }

        public delegate void DateValueChangedEventHandler(object sender, EventArgs e);

        public event DateValueChangedEventHandler DateValueChanged;

        private readonly MaskedTextBox txtDate = new MaskedTextBox { Name = "txtDate", Mask = "00/00/0000", Width = 80 };
        private readonly DateTimePicker dtpCalendar = new DateTimePicker { Name = "dtpCalendar", Width = 18, Format = DateTimePickerFormat.Short };
        private readonly Button btnClear = new Button { Name = "btnClear", Text = "X", Width = 22 };
        private bool setting;

        public bool AllowFutureDates { get; set; } = true;
        public bool AllowPastDates { get; set; } = true;
        public DateTimeFormatType DateTimeFormat { get; set; }
        public DateTime MaxDate { get; set; } = DateTime.MaxValue;
        public DateTime MinDate { get; set; } = DateTime.MinValue;

        public bool ShowClearButton
        {
            get => btnClear.Visible;
            set => btnClear.Visible = value;
        }

        public CtlMaskedDatePicker()
        {
            txtDate.Location = new Point(0, 0);
            dtpCalendar.Location = new Point(82, 0);
            btnClear.Location = new Point(102, 0);
            Controls.AddRange(new Control[] { txtDate, dtpCalendar, btnClear });
            txtDate.TextChanged += (s, e) => { if (!setting) DateValueChanged?.Invoke(this, EventArgs.Empty); };
            dtpCalendar.ValueChanged += (s, e) => { if (!setting) DateValue = dtpCalendar.Value.Date; };
            btnClear.Click += (s, e) => ClearDate();
        }

        /// <summary>True while the box holds no whole valid date.</summary>
        public bool NoDateSet => !TryDate(out _);

        private bool TryDate(out DateTime date) =>
            DateTime.TryParseExact(txtDate.Text, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

        /// <summary>The date shown (DateTime.MinValue when none); a date past MaxDate or before MinDate is taken as that bound.</summary>
        public DateTime DateValue
        {
            get => TryDate(out var date) ? date : DateTime.MinValue;
            set
            {
                DateTime date = value > MaxDate ? MaxDate : value < MinDate ? MinDate : value;
                setting = true;
                txtDate.Text = date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                setting = false;
                DateValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void ClearDate()
        {
            txtDate.Text = "";
        }
    }
}
