/*
 * Fills the sibling Text component with either the title or the body of a card updates component,
 * picked by an inspector field. Start shows the default text passed through L.LT. Each model
 * change replaces it with the chosen field, passed the same way, and a null model leaves the text
 * as it is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.commerce
{
    [RequireComponent(typeof(Text))]
    public class CardUpdatesTextRenderer : Subscriber<CardUpdatesDataComponent>
    {
        Text textDisplay;

        [SerializeField] string defaultDialogText;
        private enum DataType { Title, Text };
        [SerializeField] DataType dataType;

        protected override void start()
        {
            base.start();

            textDisplay = GetComponent<Text>();
            textDisplay.text = L.LT(defaultDialogText);
        }

        protected override void modelChanged()
        {
            if (model != null)
            {
                switch (dataType)
                {
                    case DataType.Title:
                        textDisplay.text = L.LT(model.dialogTitle);
                        break;
                    case DataType.Text:
                        textDisplay.text = L.LT(model.dialogText);
                        break;
                }
            }
        }
    }

}
