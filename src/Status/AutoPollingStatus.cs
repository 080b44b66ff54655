/*
 * Holds the state reported for auto polling: a status string plus the system code, card IDm and
 * card PMm, all stored as strings. The three constructors set progressively more of these fields.
 * Any field left unset stays an empty string rather than null.
 */
namespace FeliCaProxyService.Status
{
    class AutoPollingStatus
    {
        private string status = "";
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        private string systemCode = "";
        public string SystemCode
        {
            get { return systemCode; }
            set { systemCode = value; }
        }
        private string cardIDm = "";
        public string CardIDm
        {
            get { return cardIDm; }
            set { cardIDm = value; }
        }
        private string cardPMm = "";
        public string CardPMm
        {
            get { return cardPMm; }
            set { cardPMm = value; }
        }

        // コンストラクタ
        public AutoPollingStatus()
        { }
        /// <summary>
        /// Sets only status; the system code and card fields stay empty.
        /// </summary>
        public AutoPollingStatus(string status)
        {
            this.status = status;
        }
        public AutoPollingStatus(string status, string system_code, string idm, string pmm)
        {
            this.status = status;
            this.systemCode = system_code;
            this.cardIDm = idm;
            this.cardPMm = pmm;
        }
    }
}
