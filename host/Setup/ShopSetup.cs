// The daily gift, the shop and the rewarded ad as their scene files hold them: Home's buttons for
// the daily gift (with its badge), the shop and a free-coin ad; the "DailyGift" popup's seven days
// and the "Shop" popup's five pack slots.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public sealed class ShopSetup : ISceneSetup
    {
        // The days of the daily gift and the coins each gives, as the popup's inspector lists them.
        private static readonly int[] DailyCoins = { 10, 20, 30, 40, 50, 60, 100 };

        // The shop's pack slots: the server sends five packs.
        private const int PackSlots = 5;

        public void Register()
        {
            Scenes.Setup("HomeView", SetupHome);
            Scenes.SetupPopup("DailyGiftPopup", SetupDailyGift);
            Scenes.SetupPopup("ShopPopup", SetupShop);
        }

        // Home's daily-gift button carries the gift badge (DailyNotificationBox); the coin and ad
        // buttons call HomeView's handlers, as the scene wires them.
        private static void SetupHome(Component home)
        {
            Button gift = Ui.Button(home.gameObject, "btnDailyGift");
            gift.onClick.AddPersistentListener(home, "onDailyGift");
            Component box = EngineHost.NewChild(gift.gameObject, "DailyNotificationBox", typeof(RectTransform)).AddComponent(Scenes.ProgramType("DailyNotificationBox"));
            Scenes.Set(box, "_notiObject", Ui.Text(box.gameObject, "dailyGiftBadge", "!").gameObject);

            Ui.Button(home.gameObject, "btnBuyGem").onClick.AddPersistentListener(home, "onBuyGemClick");
            Ui.Button(home.gameObject, "btnViewAds").onClick.AddPersistentListener(home, "onViewAdsClick");
        }

        // One item for each day (ids 1 to 7, as the server counts current_day); a claimed day shows
        // its "Received" mark.
        private static void SetupDailyGift(Component popup)
        {
            Type dataType = Scenes.ProgramType("DailyGiftData");
            Type itemType = Scenes.ProgramType("DailyGiftItem");
            var data = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(dataType));
            var items = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(itemType));
            var container = (Transform)Scenes.Get(popup, "container");
            for (int i = 0; i < DailyCoins.Length; i++)
            {
                object day = Activator.CreateInstance(dataType);
                Scenes.Set(day, "id", i + 1);
                Scenes.Set(day, "name", "Day " + (i + 1));
                Scenes.Set(day, "valueGift", DailyCoins[i].ToString());
                Scenes.Set(day, "currency", Enum.Parse(Scenes.ProgramType("Currency"), "gem"));
                data.Add(day);

                Component item = EngineHost.NewChild(container.gameObject, "Day" + (i + 1), typeof(RectTransform)).AddComponent(itemType);
                Scenes.Set(item, "_receivedObject", Ui.Text(item.gameObject, "_receivedObject", "Received").gameObject);
                Scenes.Fill(item);
                items.Add(item);
            }
            Scenes.Set(popup, "listDailyData", data);
            Scenes.Set(popup, "listDailyGiftItem", items);
        }

        // The pack slots the popup fills from the server's packs.
        private static void SetupShop(Component popup)
        {
            Type itemType = Scenes.ProgramType("ShopItem");
            var container = (Transform)Scenes.Get(popup, "container");
            Array items = Array.CreateInstance(itemType, PackSlots);
            for (int i = 0; i < PackSlots; i++)
            {
                Component item = EngineHost.NewChild(container.gameObject, "Pack" + (i + 1), typeof(RectTransform)).AddComponent(itemType);
                Scenes.Fill(item);
                items.SetValue(item, i);
            }
            Scenes.Set(popup, "shopItems", items);
        }


    }
}
