/*
 * Turns UI button clicks and the Escape key into opening and closing the shop, accessory, quest,
 * setting and reset panels, with click, purchase and error sounds. Each toggle method first closes
 * the other four panels, so afterwards at most the chosen one of the five is open. After most
 * visibility changes RefreshBannerVisibility runs, so the ad banner shows only while none of the
 * five panels is open. Game-state work such as resets, accessory browsing and buying goes to
 * dataManager and questManager, and accessoryPanel is redrawn from dataManager.CurrentAccessory().
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GuiController : MonoBehaviour {

    public Transform shopPanel;
    public AccessoryPanel accessoryPanel;
    public Transform questPanel;
    public Transform settingPanel;
    public Transform resetPanel;
    public Transform loadingPanel;
    /// <summary>
    /// Shown by StartAdventure when the diamond check fails; no method here hides it except
    /// HideFlashPanel.
    /// </summary>
    public Transform flashPanel;
    /// <summary>
    /// Label that AudioClicked rewrites to match the new volume.
    /// </summary>
    public Text audioText;
    public AudioSource audioSource;
    public AudioClip clickClip;
    public AudioClip chachingClip;
    public AudioClip errorClip;

    public DataManager dataManager;
    public AdManager adManager;
    public QuestManager questManager;

    // Update is called once per frame
    public void Update () {
        // Escape closes only one panel per press, checked in this order, so with several open the
        // earlier one in the chain closes first.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (resetPanel.gameObject.activeSelf) {
                // Backing out of the reset prompt returns to settings, the same as
                // DeclineResetClicked but without a click sound.
                HideResetPanel();
                ShowSettingPanel();
            }
            else if (shopPanel.gameObject.activeSelf) {
                HideShopPanel ();
            }
            else if (accessoryPanel.gameObject.activeSelf) {
                HideAccessoryPanel();
            }
            else if (settingPanel.gameObject.activeSelf) {
                HideSettingPanel();
            }
            else if (questPanel.gameObject.activeSelf) {
                HideQuestPanel();
            }
            else {
                // Quits only when none of the five panels is active; the flash and loading panels
                // are not checked.
                Application.Quit();
            }
            RefreshBannerVisibility();
        }
    }

    public void ResetClicked() {
        PlayClickSound();

        HideShopPanel();
        HideAccessoryPanel();
        HideSettingPanel();

        ShowResetPanel();
    }

    public void ConfirmResetClicked() {
        PlayClickSound();

        // Panels close before the banner refresh so the banner is shown after a confirmed reset.
        HideAllPanels();
        RefreshBannerVisibility();

        dataManager.ResetGame();
        questManager.ResetAllQuests();
    }

    public void DeclineResetClicked() {
        PlayClickSound();

        HideResetPanel();
        HideSettingPanel();
        HideAccessoryPanel();
        HideQuestPanel();

        ShowSettingPanel();
    }

    public void StartAdventure() {
        // Needs a DiamondCount of 1000 or more; 999 plays the error sound and shows the flash
        // panel instead.
        if (dataManager.DiamondCount() >= 1000) {
            dataManager.SaveDiamond();
            PlayClickSound();
            // The loading panel is turned on before LoadScene is called.
            loadingPanel.gameObject.SetActive(true);
            SceneManager.LoadScene("Adventure 1");
        }
        else {
            PlayErrorSound();
            ShowFlashPanel();
        }
    }

    public void AudioClicked() {
        PlayClickSound();

        // Any nonzero volume counts as on, so 0.5 turns audio off; turning it back on always sets
        // it to 1, not the earlier value.
        if (AudioListener.volume != 0) {
            AudioListener.volume = 0;
            audioText.text = "Audio : Off";
        }
        else {
            AudioListener.volume = 1;
            audioText.text = "Audio : On";
        }
    }

    public void RateClicked() {
        PlayClickSound();

        Application.OpenURL("market://details?id=com.example.mineclick");
    }

    public void ToggleShopPanel() {
        HideResetPanel();
        HideAccessoryPanel();
        HideSettingPanel();
        HideQuestPanel();

        // Pressing the shop button while the shop is open closes it; pressing it again reopens it.
        if (shopPanel != null) {
            if (shopPanel.gameObject.activeSelf) {
                HideShopPanel();
            } else {
                ShowShopPanel();
            }
        }

        PlayClickSound();

        // Asks for an interstitial on every shop toggle, both when opening and when closing.
        adManager.ShowInterstitial();
        RefreshBannerVisibility();
    }

    public void ToggleAccessoryPanel() {
        HideResetPanel();
        HideSettingPanel();
        HideShopPanel();
        HideQuestPanel();

        if (accessoryPanel != null) {
            if (accessoryPanel.gameObject.activeSelf) {
                HideAccessoryPanel();
            } else {
                ShowAccessoryPanel();
            }
        }

        PlayClickSound();

        RefreshBannerVisibility();
    }

    public void ToggleQuestPanel() {
        HideResetPanel();
        HideSettingPanel();
        HideShopPanel();
        HideAccessoryPanel();

        if (questPanel != null) {
            if (questPanel.gameObject.activeSelf) {
                HideQuestPanel();
            }
            else {
                ShowQuestPanel();
            }
        }

        PlayClickSound();

        RefreshBannerVisibility();
    }

    public void ToggleSettingPanel() {
        HideResetPanel();
        HideAccessoryPanel();
        HideShopPanel();
        HideQuestPanel();

        if (settingPanel != null) {
            if (settingPanel.gameObject.activeSelf) {
                HideSettingPanel();
            } else {
                ShowSettingPanel();
            }
        }

        PlayClickSound();

        RefreshBannerVisibility();
    }

    public void HideShopPanel() {
        shopPanel.gameObject.SetActive(false);
    }

    public void ShowShopPanel() {
        shopPanel.gameObject.SetActive (true);
    }

    public void HideAccessoryPanel() {
        accessoryPanel.gameObject.SetActive(false);
    }

    public void ShowAccessoryPanel() {
        accessoryPanel.gameObject.SetActive(true);
        // The panel is refilled each time it opens, so it shows dataManager's current accessory.
        accessoryPanel.UpdateData(dataManager.CurrentAccessory());
    }

    public void HideSettingPanel() {
        settingPanel.gameObject.SetActive (false);
    }

    public void ShowSettingPanel() {
        settingPanel.gameObject.SetActive (true);
    }

    public void HideResetPanel() {
        resetPanel.gameObject.SetActive(false);
    }

    public void ShowResetPanel() {
        resetPanel.gameObject.SetActive(true);
    }

    public void HideQuestPanel() {
        questPanel.gameObject.SetActive(false);
    }

    public void ShowQuestPanel() {
        questPanel.gameObject.SetActive(true);
    }

    public void HideFlashPanel() {
        flashPanel.gameObject.SetActive (false);
    }

    public void ShowFlashPanel() {
        flashPanel.gameObject.SetActive (true);
    }

    /// <summary>
    /// Leaves the flash and loading panels alone and does not refresh the banner; callers do that.
    /// </summary>
    public void HideAllPanels() {
        HideShopPanel();
        HideAccessoryPanel();
        HideQuestPanel();
        HideSettingPanel();
        HideResetPanel();
    }

    public void PlayClickSound() {
        audioSource.PlayOneShot(clickClip);
    }

    public void PlayChachingSound() {
        audioSource.PlayOneShot(chachingClip);
    }

    public void PlayErrorSound() {
        audioSource.PlayOneShot(errorClip);
    }

    public void RefreshBannerVisibility() {
        // The five panels that hide the banner; the flash and loading panels do not affect it.
        if (shopPanel.gameObject.activeSelf || settingPanel.gameObject.activeSelf || resetPanel.gameObject.activeSelf || accessoryPanel.gameObject.activeSelf || questPanel.gameObject.activeSelf) {
            adManager.HideBanner();
        }
        else {
            adManager.ShowBanner();
        }
    }

    public void NextAccessory() {
        // The index moves in dataManager first, then the panel redraws from the new current
        // accessory.
        dataManager.NextAccessory();
        accessoryPanel.UpdateData(dataManager.CurrentAccessory());

        PlayClickSound();
    }

    public void PreviousAccessory() {
        dataManager.PreviousAccessory();
        accessoryPanel.UpdateData(dataManager.CurrentAccessory());

        PlayClickSound();
    }

    public void BuyAccessory() {
        if (dataManager.CanBuyCurrentAccessory()) {
            // The chaching sound plays only after the purchase call; a failed
            // CanBuyCurrentAccessory check changes nothing but plays the error sound.
            dataManager.BuyCurrentAccessory();

            PlayChachingSound();

            // After a purchase every panel closes.
            HideAllPanels();
            RefreshBannerVisibility();
        }
        else {
            PlayErrorSound();
        }
    }
}
