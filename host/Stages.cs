/*
 * Builds the five stage scenes on one pattern. Begin creates the manager and its helper
 * components, wires them to one another, and builds the cash register, UFO catcher and pot
 * close-ups. Each stage method then adds its own close-ups, dolls, items and room objects, and End
 * hands the four index tables to the manager. Stage keeps these tables at fixed sizes (11
 * close-ups, 9 destroyables, 9 drops and 13 others), so an index a stage leaves unset stays null.
 * Managers and colour components are held as dynamic, so one builder can set fields and call
 * methods by name on five different manager types.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The five stage scenes. Each holds its manager first (its Start instantiates the canvas the
/// others find), then the item panel, the popup helper, the item table and the puzzles, and every
/// index of gPopupChild, gDestroy, gDropItem and gOtherItem that the stage's code uses. Close-ups
/// wait inactive under PopupObjects (gPopupObjRetnParent); items that appear later start inactive.
/// </summary>
static class Stages
{
    sealed class Stage
    {
        /// <summary>
        /// Because M and Color are dynamic, they can hold any stage's manager and colour component;
        /// their members are looked up by name when set or called.
        /// </summary>
        public dynamic M, Color;
        public GameObject Store, Room;
        public readonly GameObject[] Popup = new GameObject[11], Destroy = new GameObject[9],
            Drop = new GameObject[9], Other = new GameObject[13];

        public GameObject CloseUp(int index, string name)
        {
            // The close-up waits inactive under PopupObjects and is recorded at its gPopupChild
            // index; a second call with the same index replaces the entry.
            return Popup[index] = Go(name, Store, false);
        }

        /// <summary>A pickable item: tapping it calls OnOneTapItemGet(getCase).</summary>
        public GameObject Item(int index, string sprite, int getCase, bool active, GameObject parent = null)
        {
            // Unless a parent is given, the image goes in the room, named after the sprite's file
            // name, so Walnut0 becomes a room object named Walnut0.
            Image img = Img(parent ?? Room, sprite, null, active);
            // A negative getCase leaves the item without a button, as with Scene3's butterfly,
            // Scene4's record and Scene5's key; each lambda captures its own getCase.
            if (getCase >= 0) Btn(img, () => M.OnOneTapItemGet(getCase));
            return Drop[index] = img.gameObject;
        }

        /// <summary>A doll in the room: tapping it calls OnRagDoll(dollCase).</summary>
        public GameObject Doll(int index, int dollCase, bool active = true, bool tappable = true)
        {
            // Dolls get no sprite here; tappable false builds a disabled Button, which the tap
            // command treats as nothing to tap.
            Image img = Img(Room, null, "Doll" + index, active);
            Btn(img, () => M.OnRagDoll(dollCase), tappable);
            return Destroy[index] = img.gameObject;
        }

        public GameObject Refrigerator(int index, UnityAction open)
        {
            // The fridge image inside the close-up is the button, and the close-up is returned so
            // Scene4 can add shelves to it.
            Btn(Img(CloseUp(index, "RefrigeratorUp"), "Refrigerator/Refrigerator0", "Refrigerator"), open);
            return Popup[index];
        }

        public GameObject WoodBox(int index)
        {
            Img(CloseUp(index, "WoodBoxUp"), "WoodBox/WoodBox0", "WoodBox");
            return Popup[index];
        }
    }

    /// <summary>
    /// What every stage has: manager, item panel, popup helper, item table, puzzles, and the cash
    /// register (gPopupChild[0]), UFO catcher (1) and pot (2) close-ups.
    /// </summary>
    static Stage Begin<TMgr, TMatch, TColor>(string ufoChild, string ufoSprite, int ufoDoll, int jump, int lid, int lid2)
        where TMgr : Component where TMatch : ItemMatchEventMgr where TColor : Component
    {
        Stage s = new Stage();
        // The manager comes first, and each object is named after its component type, such as
        // Scene1Mgr; the assignments below wire the panel, popup helper, match and colour
        // components to it.
        s.M = Go(typeof(TMgr).Name).AddComponent<TMgr>();
        ItemPanelMgr panel = Go("ItemPanelMgr").AddComponent<ItemPanelMgr>();
        PopupInItemMgr popupIn = Go("PopupInItemMgr").AddComponent<PopupInItemMgr>();
        dynamic match = Go(typeof(TMatch).Name).AddComponent<TMatch>();
        s.Color = Go(typeof(TColor).Name).AddComponent<TColor>();
        s.M.itemPanelMgr = panel;
        s.M.popupInItemMgr = popupIn;
        match.SceneMgr = s.M;
        panel.ItemMatchEventMgr = match;
        s.Color.sceneMgr = s.M;
        s.Store = Go("PopupObjects");
        s.Room = Go("Room");
        s.M.gPopupObjRetnParent = s.Store;

        GameObject register = s.CloseUp(0, "CashRegisterUp");
        Img(register, "CashRegister/CashRegister0", "CashRegister");
        // The register's ImputResPanel holds eight disabled digit images, int (0) to int (7), and
        // the colour component receives the panel.
        GameObject digits = Go("ImputResPanel", register);
        for (int i = 0; i < 8; i++) Img(digits, null, "int (" + i + ")").enabled = false;
        s.Color.gImputResPanel = digits;

        // The UFO catcher's doll goes to gDestroy[ufoDoll] and the room's UFOCatcher to the next
        // index: Scene1 passes 4 and fills 4 and 5, while Scene3 passes 2 and fills 2 and 3.
        s.Destroy[ufoDoll] = Img(s.CloseUp(1, "UFOCatcherUp"), ufoSprite, ufoChild).gameObject;
        s.Destroy[ufoDoll + 1] = Img(s.Room, null, "UFOCatcher").gameObject;

        GameObject pot = s.CloseUp(2, "TsubomaruUp");
        GameObject[] buttons = new GameObject[4];
        // The four pot buttons, TsuBtn (0) to TsuBtn (3), go to the colour component as one array.
        for (int i = 0; i < 4; i++) buttons[i] = Img(pot, null, "TsuBtn (" + i + ")").gameObject;
        s.Color.gTsuBtn = buttons;
        // Lid and Toothpick take the gDestroy indexes the stage passes; Scene1's 6 and 8 leave 7
        // for the pot doll.
        s.Destroy[lid] = Img(pot, null, "Lid").gameObject;
        s.Destroy[lid2] = Img(pot, null, "Toothpick").gameObject;
        // The pot doll starts inactive. CanvasUIMgr.TsubomaruJumpUp shows it and plays this
        // 0.8-second rise of 300 units, and the tween's end calls TsuboOnFinish on the manager,
        // looked up by name at that moment.
        GameObject doll = Img(pot, null, "TsuboDoll", false).gameObject;
        uTools.TweenPosition jumpUp = Tween<uTools.TweenPosition>(doll, () => s.M.TsuboOnFinish(), 0.8f);
        jumpUp.to = new Vector3(0f, 300f, 0f);
        s.Destroy[jump] = doll;
        return s;
    }

    static void End(Stage s)
    {
        // Called once a stage has filled its tables; the manager receives each table whole, nulls
        // included.
        s.M.gPopupChild = s.Popup;
        s.M.gDestroy = s.Destroy;
        s.M.gDropItem = s.Drop;
        s.M.gOtherItem = s.Other;
    }

    public static void Scene1()
    {
        // These Begin arguments fill gDestroy 4 to 8; the dolls take 0 to 2 and the rabbit takes
        // 3.
        Stage s = Begin<Scene1Mgr, ItemMatchEventMgrS1, ColorMatchingS1>("Des5_RagDoll", "UFOS1RagDoll", 4, 7, 6, 8);
        Img(s.CloseUp(3, "NutcrackerUp"), "NutcrackerS1", "Nutcracker");
        Img(s.CloseUp(4, "WalnutUp"), "Walnut0", "Walnut");
        s.Doll(0, 0);
        s.Doll(1, 1);
        s.Doll(2, 2);
        s.Destroy[3] = Go("Rabbit", s.Room);
        s.Item(0, "Walnut0", 0, true);
        s.Item(1, "Memo0_S1", 1, false);
        s.Item(2, "Iron", 2, true);
        // An item's index and its case need not match: the coin sits at gDropItem[3] but reports
        // case 4.
        s.Item(3, "Coin", 4, false);
        s.Other[0] = Go("WalnutInRoom", s.Room);
        End(s);

        // The decoys: close-ups that open and close but hold nothing.
        DummyObjMgr dummy = Go("DummyObjMgr").AddComponent<DummyObjMgr>();
        GameObject[] d = new GameObject[6];
        d[0] = Go("Drawer9Up", s.Store, false);
        // With a count of 2, Compartments adds the children Drawer1 and Drawer2 to the drawer
        // image.
        Compartments(d[0], "Drawer", "Drawer9/Drawer9_0", 2);
        d[1] = Go("DrawerBrownUp", s.Store, false);
        Compartments(d[1], "Drawer", "DrawerB/Drawer_B_0", 2);
        d[2] = Go("ShelfUp", s.Store, false);
        Compartments(d[2], "Shelf", "Shelf/Shelf0", 2);
        d[3] = Go("HatUp", s.Store, false);
        Img(d[3], "Hat0", "Hat");
        d[4] = Go("ShelfWhiteUp", s.Store, false);
        Compartments(d[4], "Shelf", "ShelfW/Shelf0", 2);
        d[5] = Go("RefrigeratorUp", s.Store, false);
        Btn(Img(d[5], "Refrigerator/Refrigerator0", "Refrigerator"), () => dummy.OnRefrigerator(1));
        dummy.gDummy = d;
    }

    public static void Scene2()
    {
        Stage s = Begin<Scene2Mgr, ItemMatchEventMgrS2, ColorMatchingS2>("Des3_RagDoll", "UFOS2RagDoll", 3, 7, 5, 6);
        // Popup[1], the UFO catcher close-up that Begin built, gets four shelves, Shelf1 to
        // Shelf4.
        Compartments(s.Popup[1], "Shelf", "Shelf/Shelf0", 4);
        GameObject box = s.WoodBox(3);
        s.Other[0] = Go("WoodButtons", box, false);
        for (int i = 0; i < 4; i++)
        {
            // The lambda captures k, a copy of i; capturing i itself would make every button push
            // 4, the value i holds after the loop.
            int k = i;
            Btn(Go("btn (" + i + ")", s.Other[0]), () => s.Color.PushWoodButton(k));
            Img(s.Other[0], null, "img (" + i + ")");
        }
        s.Refrigerator(4, () => s.M.OnRefrigerator(1));
        Compartments(s.CloseUp(5, "ShelfWhiteUp"), "Shelf", "ShelfW/Shelf0", 2);
        GameObject cylinder = s.CloseUp(6, "CylinderUp");
        Img(cylinder, "Cylinder0", "Cylinder");
        Compartments(cylinder, "Drawer", "DrawerB/Drawer_B_0", 2);
        Img(s.CloseUp(7, "ShellDirectionUp"), "ShellDirection0", "ShellDirection");
        Img(s.CloseUp(8, "ShellUp"), "Shell0", "Shell");

        // The first doll starts hidden and untappable.
        s.Doll(0, 0, false, false);
        s.Doll(1, 1);
        s.Doll(2, 2);
        s.Item(0, "Spray", 0, false);
        s.Item(1, "Balloon0_S2", 1, false);
        s.Item(2, "WaterBottle0", 3, false);
        s.Item(3, "Corkscrew", 4, false);
        s.Item(4, "Cylinder0", 6, false);
        s.Item(5, "Coin", 10, false);

        // The basket: its button shows it close; a balloon lifts it (step 1), the weight under it
        // lowers it (step 2), and the doll it guards sends it away (step 3).
        s.Other[1] = Img(s.Room, "Basket0_S2", "Basket").gameObject;
        // The basket's one-second rise of 300 units is built disabled and has no end action.
        Tween<uTools.TweenPosition>(s.Other[1], null, 1f).to = new Vector3(0f, 300f, 0f);
        Btn(Go("Basket_Btn", s.Other[1]), () => s.M.OnTapImageDisp(1));
        s.Other[2] = Go("BasketWeight", s.Room);
        // The weight in the room is itself the button, calling OnBascket with step 2.
        Btn(s.Other[2], () => s.M.OnBascket(2));
        s.Other[3] = Go("CylinderOut", s.Room, false);
        s.Other[4] = Go("ShellDirectionInRoom", s.Room);
        End(s);
    }

    public static void Scene3()
    {
        // Begin fills gDestroy 2 to 6 here, so the third doll takes index 7 and starts hidden.
        Stage s = Begin<Scene3Mgr, ItemMatchEventMgrS3, ColorMatchingS3>("Des2_RagDoll", "UFOS3RagDoll", 2, 6, 4, 5);
        Compartments(s.Popup[1], "Shelf", "Shelf/Shelf0", 4);
        s.WoodBox(3);
        s.Refrigerator(4, () => s.M.OnRefrigerator(1));
        GameObject drawers = s.CloseUp(5, "DrawerBrownUp");
        Compartments(drawers, "Drawer", "DrawerB/Drawer_B_0", 2);
        Compartments(drawers, "Shelf", "ShelfW/Shelf0", 2);
        Img(s.CloseUp(6, "LadybugUp"), "Ladybug0", "Ladybug");
        Img(s.CloseUp(7, "HatUp"), "Hat0", "Hat");
        Img(s.CloseUp(8, "NutcrackerUp"), "Nutcracker0_S3", "Nutcracker");
        Img(s.CloseUp(9, "ClockUp"), "Clock0", "Clock");
        // The butterfly close-up's image is named Wall, the same name as the canvas wall, but it
        // sits under ButterflyUp.
        Img(s.CloseUp(10, "ButterflyUp"), "ButterflyBG", "Wall");

        s.Doll(0, 0);
        s.Doll(1, 1);
        s.Doll(7, 2, false);
        s.Item(0, "Net1", 0, true);
        s.Item(1, "MilkPitcher", 1, false);
        s.Item(2, "Pendulum", 2, false);
        s.Item(3, "Scissors", 3, false);
        s.Item(4, "Star", 4, false);
        s.Item(5, "Net0", 5, false);
        s.Item(6, "Key", 6, false);
        // The butterfly shows in the room but has no button, so the tap command finds nothing to
        // tap on it.
        s.Item(7, "Butterfly", -1, true);
        s.Item(8, "Coin", 9, false);
        s.Other[0] = Go("ButterflyInNet", s.Room, false);
        s.Other[1] = Img(s.Room, null, "NutcrackerInRoom").gameObject;
        s.Other[2] = Img(s.Room, null, "ClockInRoom").gameObject;
        End(s);

        // The falling mask and what it lands on.
        GameObject mask = Img(s.Room, null, "Drop3_Mask").gameObject;
        // The mask starts tilted, and its half-second rotation waits disabled with no end action.
        // Both the mask and Floor carry a Collider2D, so "collide Room/Drop3_Mask Room/Floor"
        // gives each the other's collider.
        mask.AddComponent<Collider2D>();
        mask.transform.localEulerAngles = new Vector3(0f, 30f, 15f);
        Tween<uTools.TweenRotation>(mask, null, 0.5f).to = new Vector3(180f, 0f, 0f);
        GameObject floor = Go("Floor", s.Room);
        floor.AddComponent<Collider2D>();
        // ColliderMgr sits on the floor, so the floor's side of that contact reaches it.
        floor.AddComponent<ColliderMgr>();
    }

    public static void Scene4()
    {
        // Begin uses the same indexes as Scene3, and this UFO catcher shows the UFOS1RagDoll
        // sprite.
        Stage s = Begin<Scene4Mgr, ItemMatchEventMgrS4, ColorMatchingS4>("Des2_RagDoll", "UFOS1RagDoll", 2, 6, 4, 5);
        s.WoodBox(3);
        // The fridge close-up that Refrigerator returns gets four shelves.
        Compartments(s.Refrigerator(4, () => s.M.OnRefrigerator(1)), "Shelf", "Shelf/Shelf0", 4);
        GameObject balance = s.CloseUp(5, "BalanceUp");
        Img(balance, "Balance0_S4", "Balance");
        Compartments(balance, "Drawer", "DrawerB/Drawer_B_0", 2);
        Compartments(balance, "Shelf", "ShelfW/Shelf0", 2);
        // Arrows holds two buttons, Btn (0) and Btn (1), and each passes its own copied index to
        // PushArrowsButton.
        s.Other[1] = Go("Arrows", balance);
        for (int i = 0; i < 2; i++)
        {
            int k = i;
            Btn(Go("Btn (" + i + ")", s.Other[1]), () => s.Color.PushArrowsButton(k));
        }
        Img(s.CloseUp(6, "RockUp"), "Rock0", "Rock");
        Img(s.CloseUp(7, "LampUp"), "Lamp0_S4", "Lamp");
        // The lamp close-up also holds a Hat image.
        Img(s.Popup[7], "Hat0", "Hat");
        GameObject rack = s.CloseUp(8, "RecordRackUp");
        Img(rack, "RecordRack", "Rack");
        Img(s.CloseUp(9, "RecordPlayerUp"), "RecordPlayer0", "Player");

        s.Doll(0, 0);
        s.Doll(1, 1);
        s.Doll(7, 2, false);
        s.Destroy[8] = Go("RockPieces", s.Room, false);
        s.Item(0, "LampLight", 0, true);
        s.Item(1, "Cloth0", 1, false);
        s.Item(2, "ThreadTrimming", 2, false);
        s.Item(3, "Screwdriver", 4, false);
        s.Item(4, "Key", 5, false);
        s.Item(5, "Coin", 6, false);
        s.Item(6, "Hammer", 7, false);
        // The record sits inside the record rack close-up rather than the room and has no button;
        // RackScrew fills gDropItem[8] as a plain object.
        s.Item(7, "Record", -1, true, rack);
        s.Drop[8] = Go("RackScrew", rack);
        s.Other[0] = Go("LampShine", s.Room, false);
        s.Other[3] = Go("RecordOnPlayer", s.Room, false);
        s.Other[4] = Go("RecordPlayed", s.Room, false);
        s.Other[5] = Go("RockOpen", s.Room, false);
        End(s);
    }

    public static void Scene5()
    {
        Stage s = Begin<Scene5Mgr, ItemMatchEventMgrS5, ColorMatchingS5>("Des4_RagDoll", "UFOS2RagDoll", 3, 7, 5, 6);
        s.WoodBox(3);
        GameObject pins = s.CloseUp(4, "PincushionUp");
        Img(pins, "Pincushion", "Pincushion");
        Compartments(pins, "Shelf", "Shelf/Shelf0", 4);
        // The needle in the pincushion close-up is gOtherItem[2], not a drop item, yet tapping it
        // calls OnOneTapItemGet(2).
        s.Other[2] = Img(pins, "Needle", "Needle").gameObject;
        Btn(s.Other[2], () => s.M.OnOneTapItemGet(2));
        GameObject balloon = s.CloseUp(5, "BalloonUp");
        Img(balloon, "Balloon0S5", "Balloon");
        Compartments(balloon, "Drawer", "DrawerB/Drawer_B_0", 2);
        Compartments(balloon, "Shelf", "ShelfW/Shelf0", 2);
        // The basket close-up's image is a button that calls OnBasket(1).
        Btn(Img(s.CloseUp(6, "BasketUp"), "Basket0_S5", "Basket"), () => s.M.OnBasket(1));
        Img(s.CloseUp(7, "BagHandleUp"), "BagHandle", "Handle");
        Img(s.Popup[7], "Hat0", "Hat");

        s.Doll(0, 0);
        // The doll on the shelf: the balloon's burst shakes it, then it slides out and can be taken.
        s.Doll(1, 1, true, false);
        // The tween slides the shelf doll 120 units down over one second, and its end calls
        // OnSunadoriTweenEnd(0).
        Tween<uTools.TweenPosition>(s.Destroy[1], () => s.M.OnSunadoriTweenEnd(0), 1f).to = new Vector3(0f, -120f, 0f);
        s.Doll(2, 2, false);
        s.Item(0, "Screen0", 0, true);
        s.Item(1, "Bag0", 1, true);
        s.Item(2, "MagicHand", 6, false);
        s.Item(3, "Coin", 7, false);
        // The key starts hidden and has no button.
        s.Item(4, "Key", -1, false);
        s.Item(5, "Projector", 9, false);
        s.Other[0] = Img(s.Room, null, "BalloonInRoom").gameObject;
        s.Other[1] = Go("BalloonBurst", s.Room, false);
        s.Other[3] = Img(s.Room, "Basket0_S5", "BasketInRoom").gameObject;
        s.Other[4] = Go("SweetPotatoInBasket", s.Room);
        s.Other[5] = Go("Bag", s.Room);
        s.Other[6] = Go("BagWithHandle", s.Room, false);
        s.Other[7] = Go("Sewingmachine", s.Room);
        // Where the white screen hangs: it shows with the bag's handle and opens once its doll is taken.
        s.Other[8] = Img(s.Room, null, "ScreenHanger", false).gameObject;
        // The hanger and the screen start hidden with disabled buttons, which call OnTapImageDisp
        // with 3 and 7 once enabled.
        Btn(s.Other[8], () => s.M.OnTapImageDisp(3), false);
        s.Other[9] = Img(s.Room, null, "Screen", false).gameObject;
        Btn(s.Other[9], () => s.M.OnTapImageDisp(7), false);
        s.Other[10] = Go("ProjectorOnTable", s.Room, false);
        s.Other[11] = Go("Dark", s.Room, false);
        s.Other[12] = Img(s.Room, "Light_0", "LightSwitch").gameObject;
        // In this stage gDummy is a single room object rather than an array.
        s.M.gDummy = Go("LightsOnDecor", s.Room);
        End(s);
        // ShakeManager is created after End, so it is the stage's last object and starts last.
        s.M.ShakeMgr = Go("ShakeManager").AddComponent<ShakeManager>();
    }
}
