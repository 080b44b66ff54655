/*
 * Defines the five parameter objects that MobileFeliCa.Execute accepts, one per push mode:
 * application launch (URL and ADF), browser launch, mail, vibration and popup. Execute picks the
 * mode number from the object's runtime type and turns its fields into a push frame. The
 * constructors pass message-like text through Utils.String.ToShiftJis: the mail subject, body and
 * popup, the vibration popup and the popup message. URL, ADF, To and Cc are stored as given.
 * Fields start as empty strings, so a shorter MailToParameter constructor leaves Cc or Popup at
 * length zero, and the mail serializer then skips those fields.
 */
using System;
using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Access.Mobile
{
    class IAppliParameter
    {
        private string url = "";
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        private string adf = "";
        public string Adf
        {
            get { return adf; }
            set { adf = value; }
        }
        public IAppliParameter(string url, string adf)
        {
            this.url = url;
            this.adf = adf;
        }
    }

    /// <summary>
    /// When Execute receives this type, it polls with every system code byte set to 0xFF instead of
    /// the configured code.
    /// </summary>
    class WebToParameter
    {
        private string url = "";
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        public WebToParameter(string url)
        {
            this.url = url;
        }
    }

    class MailToParameter
    {
        private string to = "";
        public string To
        {
            get { return to; }
            set { to = value; }
        }
        private string cc = "";
        public string Cc
        {
            get { return cc; }
            set { cc = value; }
        }
        private string subject = "";
        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }
        private string body = "";
        public string Body
        {
            get { return body; }
            set { body = value; }
        }
        private string popup = "";
        public string Popup
        {
            get { return popup; }
            set { popup = value; }
        }

        /// <summary>
        /// The property setters store text unconverted; only these constructors apply the Shift_JIS
        /// conversion, so assigning Subject or Body later bypasses it.
        /// </summary>
        public MailToParameter(string to, string subject, string body)
        {
            this.to = to;
            this.subject = Utils.String.ToShiftJis(subject);
            this.body = Utils.String.ToShiftJis(body);
        }
        public MailToParameter(string to, string cc, string subject, string body)
        {
            this.to = to;
            this.cc = cc;
            this.subject = Utils.String.ToShiftJis(subject);
            this.body = Utils.String.ToShiftJis(body);
        }
        public MailToParameter(string to, string cc, string subject, string body, string popup)
        {
            this.to = to;
            this.cc = cc;
            this.subject = Utils.String.ToShiftJis(subject);
            this.body = Utils.String.ToShiftJis(body);
            this.popup = Utils.String.ToShiftJis(popup);
        }
    }

    class VibrationParameter
    {
        private int pattern = 1;
        public int Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }
        private int count = 1;
        public int Count
        {
            get { return count; }
            set { count = value; }
        }
        private string popup = "";
        public string Popup
        {
            get { return popup; }
            set { popup = value; }
        }

        /// <summary>
        /// The vibration serializer truncates Pattern and Count to one byte each, so values above
        /// 255 wrap (256 becomes 0).
        /// </summary>
        public VibrationParameter(int pattern, int count, string popup)
        {
            this.pattern = pattern;
            this.count = count;
            this.popup = Utils.String.ToShiftJis(popup);
        }
    }

    class PopupParameter
    {
        private string message = "";
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public PopupParameter(string message)
        {
            this.message = Utils.String.ToShiftJis(message);
        }
    }
}
