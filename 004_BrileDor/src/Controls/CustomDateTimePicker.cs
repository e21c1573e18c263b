using System;
using System.Windows.Forms;

namespace BrileDor.Controls
{
    public class CustomDateTimePicker : DateTimePicker
    {
        #region Properties

        private bool _noValue;
        private bool _suppressChangeEvent;
        /// <summary>
        /// The selected date, or null when no date is set. Setting null blanks the displayed text.
        /// </summary>
        public new DateTime? Value
        {
            get
            {
                // Date drops the time of day, so callers always get midnight.
                return _noValue ? (DateTime?)null : base.Value.Date;
            }
            set
            {
                if (value == null)
                {
                    _noValue = true;
                    // A single space renders the box blank, and the format checks elsewhere test
                    // for this exact value.
                    base.CustomFormat = " ";

                    // Suppressing the base event keeps this write from clearing _noValue and
                    // restoring the format; the change is reported once, below.
                    _suppressChangeEvent = true;
                    base.Value = DateTime.Now.Date;
                    _suppressChangeEvent = false;

                    ValueChanged?.Invoke(this, new EventArgs());
                }
                else
                {
                    // Leaving the empty state is a change even when the base already holds the date,
                    // which raises no base event.
                    var raiseChange = _noValue && base.Value == value.Value.Date;
                    _noValue = false;
                    if (base.CustomFormat == " ")
                    {
                        base.CustomFormat = _savedCustomFormat;
                    }

                    base.Value = value.Value.Date;
                    if (raiseChange)
                    {
                        ValueChanged?.Invoke(this, new EventArgs());
                    }
                }
            }
        }


        private string _savedCustomFormat;

        /// <summary>
        /// Gets or sets the custom format of the base control.
        /// </summary>
        public new string CustomFormat
        {
            get
            {
                return base.CustomFormat;
            }
            set
            {
                // Kept for when a date is shown; while empty the box stays blank.
                _savedCustomFormat = value;
                if (!_noValue)
                {
                    base.CustomFormat = value;
                }
            }
        }

        #endregion

        public CustomDateTimePicker()
        {
            _noValue = true;
            _savedCustomFormat = "ddd, dd MMM yyyy";
            // Starts empty, so the box is blank until a date is set or picked.
            base.CustomFormat = " ";

            // Routing the base event through OnValueChanged lets a date the user picks end the
            // empty state before subscribers hear of it.
            base.ValueChanged += new EventHandler(OnValueChanged);
        }

        /// <summary>
        /// Marks the control as having a value, restores the display format and raises ValueChanged.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="eventArgs">system event args</param>
        private void OnValueChanged(object sender, EventArgs eventArgs)
        {
            if (_suppressChangeEvent)
            {
                return;
            }

            _noValue = false;

            if (base.CustomFormat == " ")
            {
                base.CustomFormat = _savedCustomFormat;
            }

            ValueChanged?.Invoke(sender, eventArgs);
        }

        /// <summary>
        /// This hides the base event, so a subscriber gets only this one and never the suppressed
        /// reset.
        /// </summary>
        public new event EventHandler ValueChanged;
    }
}
