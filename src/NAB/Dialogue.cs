/*
 * A popup loaded from the Resources prefab InfoDialogue and configured through setters that return
 * the same Dialogue, so calls chain. PauseScene stops scaled time. Closing through either button
 * hides the object, sets timeScale back to 1 and destroys it a second later, then raises the
 * matching event.
 */
namespace NAB
{
    using UnityEngine;
    using UnityEngine.UI;

    public class Dialogue : MonoBehaviour
    {
        public const string PREFAB_FULL_PATH = "InfoDialogue";
        public delegate void OnClick();
        public event OnClick onClickClose;
        public event OnClick onClickOkay;

        public Text descriptionText;
        public GameObject closeButton;
        public GameObject okayButton;
        public GameObject title;

        public void OnClickedOkay()
        {
            // Closing comes before the handler, so a handler that opens and pauses another dialog
            // keeps its timeScale of 0 instead of having it reset.
            closeSelf();

            if (onClickOkay != null)
            {
                onClickOkay();
            }
        }


        public void OnClickedClose()
        {
            closeSelf();

            if (onClickClose != null)
            {
                onClickClose();
            }
        }

        public void closeSelf()
        {
            // Sets timeScale to 1 whether or not PauseScene was called, and whatever value it held
            // before.
            Time.timeScale = 1.0f;
            // Deactivating hides the popup at once; the object itself is removed after 1 s.
            this.gameObject.SetActive(false);
            Destroy(this.gameObject, 1.0f);
        }

        public Dialogue SetDescription(string description)
        {
            descriptionText.text = description;
            return this;
        }

        public Dialogue SetOnClickOkay(OnClick _onClickOkay)
        {
            if (_onClickOkay != null)
            {
                // Assignment replaces any handler added earlier; a null argument leaves the
                // current one in place.
                onClickOkay = _onClickOkay;
            }
            return this;
        }

        public Dialogue SetOnClickClose(OnClick _actionClose)
        {
            if (_actionClose != null)
            {
                onClickClose = _actionClose;
            }
            return this;
        }

        public Dialogue SetTitleActive(bool isActive)
        {
            title.SetActive(isActive);
            return this;
        }

        public Dialogue SetOkayButtonActive(bool isActive)
        {
            okayButton.SetActive(isActive);
            return this;
        }

        public Dialogue SetCloseButtonActive(bool isActive)
        {
            closeButton.SetActive(isActive);
            return this;
        }

        public Dialogue PauseScene()
        {
            // Halts everything driven by scaled time, including AdController's ad timer, until
            // closeSelf runs.
            Time.timeScale = 0.0f;
            return this;
        }

        public static Dialogue InstantiateInfoDialogue()
        {
            // Throws if no prefab exists at that Resources path or it lacks a Dialogue; the copy
            // is placed at the origin with no parent.
            Dialogue prefab = Resources.Load<GameObject>(PREFAB_FULL_PATH).GetComponent<Dialogue>();
            return (Dialogue)Instantiate(prefab, Vector3.zero, Quaternion.identity);
        }
    }
}
