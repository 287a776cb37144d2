// "Home" and its menu bar as their scene files hold them: the coin box, the profile box and the
// badge box beside HomeView and the menu bar (whose bar buttons are named by their tab); and the
// popups of the own profile, the profile edits and the search setting.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class HomeSetup : ISceneSetup
    {
        // Photo slots of the profile: the main avatar (slot 0) and two more, as in the wizard.
        private const int PhotoSlots = 3;

        // The about field's length limit.
        private const int AboutLimit = 200;

        public void Register()
        {
            Scenes.Add("Home", "GenBox", "ProfileBox", "NotificationBox");
            Scenes.Setup("HomeView", SetupHome);
            Scenes.Setup("MenuBarController", SetupMenuBar);
            // The badge shows a word, so a look at the screen tells whether it is on.
            Scenes.Setup("NotificationBox", c =>
            {
                GameObject badge = EngineHost.NewChild(c.gameObject, "_newObject", typeof(RectTransform), typeof(Text));
                badge.GetComponent<Text>().text = "new";
                Scenes.Set(c, "_newObject", badge);
            });
            Scenes.SetupPopup("ProfilePopup", SetupProfile);
            Scenes.SetupPopup("UpdateInfoPopup", SetupUpdateInfo);
            Scenes.SetupPopup("SearchSettingPopup", SetupSearchSetting);
        }

        // The solo-mode button opens the game center.
        private static void SetupHome(Component home)
        {
            Ui.Button(home.gameObject, "btnGameCenter").onClick.AddPersistentListener(home, "onGameCenterClick");
        }

        // Each bar button carries its tab's name, so a tap can pick it; its icon starts off.
        private static void SetupMenuBar(Component bar)
        {
            object bottom = Activator.CreateInstance(Scenes.ProgramType("BottomBarMenu"));
            foreach (string tab in new[] { "btnHome", "btnDiscover", "btnNotification" })
            {
                object status = Activator.CreateInstance(Scenes.ProgramType("ButtonStatus"));
                Button button = Ui.Button(bar.gameObject, tab);
                Scenes.Set(status, "button", button);
                Sprite off = Ui.Sprites(tab + "Off")[0];
                button.GetComponent<Image>().sprite = off;
                Scenes.Set(status, "icon", button.GetComponent<Image>());
                Scenes.Set(status, "active", Ui.Sprites(tab + "Active")[0]);
                Scenes.Set(status, "dissable", off);
                Scenes.Set(bottom, tab, status);
            }
            Scenes.Set(bar, "bottomBarMenu", bottom);
        }

        // One sprite for each gender (0 and 1); the name and age open their edit.
        private static void SetupProfile(Component popup)
        {
            Scenes.Set(popup, "_spriteGenders", new[] { Ui.Sprites("female")[0], Ui.Sprites("male")[0] });
            Ui.Button(popup.gameObject, "btnEditProfile").onClick.AddPersistentListener(popup, "onEditProfileClick");
        }

        // The about field with its limit, the photo slots and one toggle for each interest.
        private static void SetupUpdateInfo(Component popup)
        {
            var about = (InputField)Scenes.Get(popup, "inputField");
            about.characterLimit = AboutLimit;

            Type pickType = Scenes.ProgramType("ImagePick");
            Type avatarType = Scenes.ProgramType("AvatarBox");
            Array picks = Array.CreateInstance(pickType, PhotoSlots);
            Array avatars = Array.CreateInstance(avatarType, PhotoSlots);
            for (int i = 0; i < PhotoSlots; i++)
            {
                GameObject photo = EngineHost.NewChild(popup.gameObject, "Photo" + i, typeof(RectTransform));
                avatars.SetValue(Ui.Filled(photo, "_avatar", Scenes.ProgramType("AvatarBox")), i);
                picks.SetValue(Ui.Filled(photo, "_imagePick", Scenes.ProgramType("ImagePick")), i);
            }
            Scenes.Set(popup, "_imagePicks", picks);
            Scenes.Set(popup, "_avatars", avatars);

            var interests = (Component)Scenes.Get(popup, "interestingView");
            Type toggleType = Scenes.ProgramType("InterestingToggle");
            var toggles = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(toggleType));
            int count = ((string[])Scenes.ProgramType("InterestingConfig").GetField("INTERESTINGS").GetValue(null)).Length;
            for (int i = 0; i < count; i++)
            {
                toggles.Add(Ui.Filled(interests.gameObject, "Interest" + i, Scenes.ProgramType("InterestingToggle")));
            }
            Scenes.Set(interests, "interestingToggle", toggles);
        }

        // The three choices form one group, "both" on; each change calls ChoseGenderToggle, as the
        // scene wires it.
        private static void SetupSearchSetting(Component popup)
        {
            ((Toggle)Scenes.Get(popup, "bothTg")).isOn = true;
            var group = EngineHost.NewChild(popup.gameObject, "genderGroup", typeof(RectTransform)).AddComponent<ToggleGroup>();
            foreach (string field in new[] { "bothTg", "femaleTg", "maleTg" })
            {
                var toggle = (Toggle)Scenes.Get(popup, field);
                toggle.group = group;
                Scenes.Wire(popup, field, "ChoseGenderToggle");
            }
        }



    }
}
