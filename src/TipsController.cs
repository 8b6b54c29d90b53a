/*
 * Shows tip messages in a UI text with an optional background and border, driven by EventManager
 * events subscribed while enabled. SetTip runs a coroutine that shows the localized text for three
 * seconds and then fades it out, and a new tip stops the one in progress. SetStaticTip shows text
 * with no timeout, and SetActive shows or hides the panel; both stop any timed tip first. The
 * block flag suppresses only SetTip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameEvents;

    public class TipsController : MonoBehaviour
    {
        public static TipsController instance;  //singleton
        [SerializeField]
        private Text tipText;                   //text
        [SerializeField]
        private Image background, border;
        /// <summary>
        /// Handle of the running timed tip, kept so a later call can stop it; null when none is
        /// running.
        /// </summary>
        public IEnumerator tip;                 //coroutine
        private bool isBlockedTip = false;
        void OnEnable()
        {
            instance = this;
            EventManager.Instance.setTip += SetTip;
            EventManager.Instance.setStaticTip += SetStaticTip;
            EventManager.Instance.setTipBlock += SetBlock;
        }
        void OnDisable()
        {
            EventManager.Instance.setTip -= SetTip;
            EventManager.Instance.setStaticTip -= SetStaticTip;
            EventManager.Instance.setTipBlock -= SetBlock;
        }
        void SetBlock(bool state)
        {
            isBlockedTip = state;
        }
        public IEnumerator Tip(string msg)
        {
            if (background != null)
            {
                background.enabled = true;
                border.enabled = true;
            }
            // Uses the localized text unless the lookup returns an empty string, in which case msg
            // itself is shown.
            tipText.text = Localization.GetTip(msg) == string.Empty ? msg : Localization.GetTip(msg);        //set text
            tipText.color = Color.white;
            yield return new WaitForSeconds(3);             //wait 3 seconds
            if (background != null)
            {
                background.enabled = false;
                border.enabled = false;
            }
            yield return ExclusiveAddingItems.AlphaFade(tipText, false, 1);
            // Cleared only after the fade ends, so a SetTip call during the fade still stops this
            // coroutine.
            tip = null;                                 //reset coroutine
        }
        public void SetTip(string msg)
        {
            if (isBlockedTip) return;
            if (tip != null)
            {
                StopCoroutine(tip);
            }
            tip = Tip(msg);
            StartCoroutine(tip);
        }
        public void SetStaticTip(string msg)
        {
            if (tip != null)
            {
                StopCoroutine(tip);
                tip = null;
            }
            // Stays visible until another SetTip, SetStaticTip or SetActive call changes it.
            background.enabled = true;
            border.enabled = true;
            tipText.text = Localization.GetTip(msg) == string.Empty ? msg : Localization.GetTip(msg);        //set text
            tipText.color = Color.white;
        }
        public void SetActive(bool state = false)
        {
            if (tip != null)
            {
                StopCoroutine(tip);
                tip = null;
            }
            background.enabled = state;
            border.enabled = state;
            // Hiding makes the text fully transparent instead of clearing it; the default argument
            // false hides.
            tipText.color = state ? Color.white : Color.clear;
        }
    }
