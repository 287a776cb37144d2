// The start and sign-in scenes as their scene files hold them: Init's loading bar and the profile
// wizard of "UpdateInfo" (UpdateView): five pages (gender, name and age, photos, about, interests)
// in its slide box, each holding its own fields.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class StartSetup : ISceneSetup
    {
        // Photo boxes of the wizard: the main avatar (slot 0) and two more.
        private const int PhotoSlots = 3;

        public void Register()
        {
            // The bar's full width; it starts at its minimum.
            Scenes.Setup("InitView", c =>
            {
                LoadingBar bar = EngineHost.NewChild(c.gameObject, "_loadingBar", typeof(RectTransform)).AddComponent<LoadingBar>();
                Scenes.Set(bar, "_max", 600f);
                Scenes.Fill(bar);
                Scenes.Set(c, "_loadingBar", bar);
            });
            Scenes.Setup("UpdateView", c => SetupWizard((UpdateView)c));
        }

        private static void SetupWizard(UpdateView view)
        {
            GameObject slide = EngineHost.NewChild(view.gameObject, "_slideBox", typeof(RectTransform));
            SlideBox slideBox = slide.AddComponent<SlideBox>();
            string[] pageNames = { "GenderPage", "NamePage", "PhotoPage", "AboutPage", "InterestPage" };
            var pages = new Transform[pageNames.Length];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = EngineHost.NewChild(slide, pageNames[i], typeof(RectTransform)).transform;
            }
            Scenes.Set(slideBox, "_pages", pages);
            // The wizard's pages change only through Next and Back, which check each page.
            EngineHost.Fill(slideBox, "_swipeDirection");
            Scenes.Set(view, "_slideBox", slideBox);

            // Each box's male and female toggles form one group.
            foreach (string box in new[] { "_gender", "_genderFollow" })
            {
                GenderSelectBox gender = Ui.Filled<GenderSelectBox>(pages[0].gameObject, box);
                ToggleGroup group = gender.gameObject.AddComponent<ToggleGroup>();
                ((Toggle)Scenes.Get(gender, "_maleButton")).group = group;
                ((Toggle)Scenes.Get(gender, "_femaleButton")).group = group;
                Scenes.Set(view, box, gender);
            }

            Scenes.Set(view, "displayName_txt", Field(pages[1], "displayName_txt"));
            // The age, an integer, is read from the age field's own text.
            InputField age = Field(pages[1], "ageField");
            age.contentType = InputField.ContentType.IntegerNumber;
            age.textComponent = EngineHost.NewChild(age.gameObject, "Text", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            Scenes.Set(view, "ageField", age);
            Scenes.Set(view, "age_txt", age.textComponent);

            var picks = new ImagePick[PhotoSlots];
            var avatars = new AvatarBox[PhotoSlots];
            for (int i = 0; i < PhotoSlots; i++)
            {
                // A photo box: the picture and its pick button.
                GameObject photo = EngineHost.NewChild(pages[2].gameObject, "Photo" + i, typeof(RectTransform));
                avatars[i] = photo.AddComponent<AvatarBox>();
                picks[i] = photo.AddComponent<ImagePick>();
                Scenes.Fill(avatars[i]);
                Scenes.Fill(picks[i]);
            }
            Scenes.Set(view, "_imagePicks", picks);
            Scenes.Set(view, "_avatars", avatars);

            Scenes.Set(view, "_aboutText", Field(pages[3], "_aboutText"));

            // One toggle for each interest the config names.
            InterestingView interests = Ui.Filled<InterestingView>(pages[4].gameObject, "_interestingView");
            var toggles = new List<InterestingToggle>();
            for (int i = 0; i < InterestingConfig.INTERESTINGS.Length; i++)
            {
                toggles.Add(Ui.Filled<InterestingToggle>(interests.gameObject, "Interest" + i));
            }
            Scenes.Set(interests, "interestingToggle", toggles);
            Scenes.Set(view, "_interestingView", interests);
        }

        private static InputField Field(Transform page, string name)
        {
            return EngineHost.NewChild(page.gameObject, name, typeof(RectTransform), typeof(InputField)).GetComponent<InputField>();
        }

    }
}
