/*
 * Holds one dialog frame: a speaker, the spoken line and a voice-over handle, stored as plain
 * read-write properties, with a ToString that prints all three.
 */
namespace cardinal.src.campaign.data
{
    public class CampaignDialogFrameModel
    {
        private string _dialog;
        private string _speaker;
        private string _voHandle;

        /// <summary>
        /// Values are stored as given. The loader passes an empty speaker for lines that have no
        /// name.
        /// </summary>
        public CampaignDialogFrameModel(string speaker, string dialog, string vo)
        {
            this.Speaker = speaker;
            this.Dialog = dialog;
            this.VoHandle = vo;
        }

        public string Dialog
        {
            get
            {
                return _dialog;
            }
            set
            {
                _dialog = value;
            }
        }

        public string Speaker
        {
            get
            {
                return _speaker;
            }
            set
            {
                _speaker = value;
            }
        }

        public string VoHandle
        {
            get
            {
                return _voHandle;
            }
            set
            {
                _voHandle = value;
            }
        }

        public override string ToString()
        {
            // Example: speaker "A", dialog "Hi" and handle "ch01_001" give: Speaker A says "Hi" {
            // ch01_001 }.
            return "Speaker " + Speaker + " says \"" + Dialog + "\" { " + VoHandle + " }";
        }
    }
}
