// Face filters and replays as the scene and prefab files hold them: the filter config and effect
// lists in the boot scene, Home's filter panel (FilterView: two tabs, a list of FilterItem cells,
// a clear button), the filter prefabs under Resources "Filter/Prefabs/<id>" (a FaceEffect with its
// slot and id; no art), and the replay popup's carousel, page dots and share button.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class FiltersSetup : ISceneSetup
    {
        // The filter prefabs: id and the face slot (EffectType) each one wears.
        private static readonly (string Id, string Slot)[] FilterPrefabs =
        {
            ("101", "Head"), ("102", "Glass"), ("103", "Nose"), ("104", "Head"), ("105", "Other")
        };

        // Page dots of the replay popup: one for each video kept (at most five).
        private const int ReplayDots = 5;

        public void Register()
        {
            Scenes.Add(Scenes.Boot, "FilterConfigManager", "EffectFillterManager");
            Scenes.Setup("EffectFillterManager", SetupEffects);
            Scenes.Setup("HomeView", c => Scenes.Set(c, "_filterView", FilterPanel(c.gameObject)));
            Scenes.SetupPopup("ReplayVideoPopup", SetupReplayPopup);
            RegisterFilterPrefabs();
        }

        // The effect list the manager's "Create" menu wrote into the scene: the clear entry, then one
        // entry for each camera effect prefab (the project holds none).
        private static void SetupEffects(Component manager)
        {
            Type recordType = Scenes.ProgramType("ConfigFilterRecord");
            object clear = Activator.CreateInstance(recordType);
            recordType.GetField("id").SetValue(clear, 199);
            recordType.GetField("name").SetValue(clear, "Clear");
            recordType.GetField("type").SetValue(clear, 1);
            recordType.GetField("isEnable").SetValue(clear, true);
            var records = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(recordType));
            records.Add(clear);
            Scenes.Set(manager, "listEffectFillter", records);
        }

        private static void RegisterFilterPrefabs()
        {
            Type effectType = Scenes.ProgramType("FaceEffect");
            Type slotType = Scenes.ProgramType("EffectType");
            foreach ((string id, string slot) in FilterPrefabs)
            {
                GameObject prefab = EngineHost.NewPrefab(id);
                Component effect = prefab.AddComponent(effectType);
                Scenes.Set(effect, "Type", Enum.Parse(slotType, slot));
                Scenes.Set(effect, "Id", id);
                EngineHost.RegisterResource(Scenes.ProgramType("Constant").GetField("PATH_FILTER").GetValue(null) + id, prefab);
            }
        }

        // Home's filter panel: it slides in and out (BaseEffect); its list runs across the panel, one
        // 100-wide cell a filter.
        private static Component FilterPanel(GameObject home)
        {
            GameObject panel = EngineHost.NewChild(home, "_filterView", typeof(RectTransform));
            panel.AddComponent(Scenes.ProgramType("BaseEffect"));
            Ui.Stretch(panel);
            Component view = panel.AddComponent(Scenes.ProgramType("FilterView"));

            GameObject list = EngineHost.NewChild(panel, "myScroller", typeof(RectTransform), typeof(ScrollRect));
            Ui.Stretch(list);
            Component scroller = list.AddComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
            Scenes.Set(scroller, "scrollDirection", EnhancedUI.EnhancedScroller.EnhancedScroller.ScrollDirectionEnum.Horizontal);
            Scenes.Set(view, "myScroller", scroller);

            GameObject cell = EngineHost.NewPrefab("FilterItem", typeof(RectTransform));
            Component item = cell.AddComponent(Scenes.ProgramType("FilterItem"));
            Scenes.Fill(item);
            Scenes.Set(view, "animalCellViewPrefab", item);

            // The clear button calls the view's handler, as the scene file wires it.
            GameObject clear = EngineHost.NewChild(panel, "clearBtn", typeof(RectTransform), typeof(Image), typeof(Button));
            clear.GetComponent<Button>().onClick.AddPersistentListener(view, "onClearClick");
            Scenes.Fill(view);
            return view;
        }


        // The replay popup: a carousel of ReplayVideoCell (each with its VideoPlay), a page dot for
        // each video, and the share button (its image) wired to BtnShareVideo_Click.
        private static void SetupReplayPopup(Component popup)
        {
            GameObject cell = EngineHost.NewPrefab("ReplayVideoCell", typeof(RectTransform));
            Component cellScript = cell.AddComponent(Scenes.ProgramType("ReplayVideoCell"));
            GameObject player = EngineHost.NewChild(cell, "videoPlay", typeof(RectTransform));
            Component videoPlay = player.AddComponent(Scenes.ProgramType("VideoPlay"));
            Scenes.Fill(videoPlay);
            Scenes.Set(cellScript, "videoPlay", videoPlay);
            Scenes.Fill(cellScript);
            Component scrollView = (Component)Scenes.Get(popup, "scrollView");
            UnityEngine.Object.DestroyImmediate((GameObject)Scenes.Get(scrollView, "cellBase"));
            Scenes.Set(scrollView, "cellBase", cell);

            var dots = new Image[ReplayDots];
            for (int i = 0; i < ReplayDots; i++)
            {
                GameObject dot = EngineHost.NewChild(popup.gameObject, "Dot" + i, typeof(RectTransform));
                dots[i] = EngineHost.NewChild(dot, "Active", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            }
            Scenes.Set(popup, "imagesActiveIndex", dots);

            UnityEngine.Object.DestroyImmediate(((Component)Scenes.Get(popup, "imgBtnShare")).gameObject);
            GameObject share = EngineHost.NewChild(popup.gameObject, "imgBtnShare", typeof(RectTransform), typeof(Image), typeof(Button));
            share.GetComponent<Button>().onClick.AddPersistentListener(popup, "BtnShareVideo_Click");
            Scenes.Set(popup, "imgBtnShare", share.GetComponent<Image>());
        }
    }
}
