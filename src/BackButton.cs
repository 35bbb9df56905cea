/*
 * Handles the Escape key as a back button. Registered popups are kept as a stack, and the most
 * recently added one is closed first. With no popups open, a level scene returns to level select,
 * and the other named screens go back to the menu or quit the app. The class is static, so Update
 * must be called every frame from elsewhere, and the popup list persists across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class BackButton {
    static List<IPopup> popup = new List<IPopup>();
    static IPopup TopPopup {
        get {
            // Throws when the list is empty, so callers must check Count first, as Press does.
            return popup[popup.Count - 1];
        }
    }

    public static void Update () {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            Press();
        }
    }

    public static void Press () {
        if (popup.Count > 0) {
            TopPopup.RemovePopup();
        } else {
            // The level check comes before the name switch, so level scenes never reach the named
            // cases; unlisted scenes do nothing.
            if (SceneManagement.IsLevel) {
                SceneManagement.Load("LevelSelect");
            } else {
                switch (SceneManagement.Name) {
                    case "Menu":
                        Application.Quit();
                        break;

                    case "Tutorial":
                        TutorialManager tutorialManager = Locator.Get<TutorialManager>();

                        if (tutorialManager) {
                            tutorialManager.SkipWithBackButton();
                        }

                        SceneManagement.Load("Menu");
                        break;

                    case "LevelSelect":
                        SceneManagement.Load("Menu");
                        break;

                    case "WeaponUpgrade":
                        UIWeaponUpgradeScreen weaponUpgradeScreen = Locator.Get<UIWeaponUpgradeScreen>();
                        // Unlike the tutorial case, this has no null check, so the screen must be
                        // registered with Locator.
                        weaponUpgradeScreen.Close();
                        SceneManagement.Load("Menu");
                        break;
                }
            }
        }
    }

    public static void AddPopup (IPopup value) {
        popup.Add(value);
    }

    public static void RemovePopup (IPopup value) {
        // List.Remove removes only the first match, and AddPopup does not prevent duplicates.
        popup.Remove(value);
    }
}
