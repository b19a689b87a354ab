// Part of the scene table: the "MainMenu" scene's way into a match: the host game screen (room
// list, create and join popups, the wait room with its roster), the Photon menu manager's error
// popup, and the loading bar with the arena pictures shown while the battle scene loads.
using TankIO;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static partial class SceneTable
    {
        const int ArenaCount = 5;

        static partial void BuildMenuRooms(MainMenu menu, GameObject popups, GameObject managers)
        {
            PhotonNetworkMainMenu photonMenu = managers.GetComponent<PhotonNetworkMainMenu>();

            // The error popup every room check opens: title, message, button label.
            photonMenu.popupError = Inactive(Comp<RectTransform>("PopupError", popups.transform)).gameObject;
            photonMenu.popupErrorTitleTxt = Comp<Text>("Title", photonMenu.popupError.transform);
            photonMenu.popupErrorMessageTxt = Comp<Text>("Message", photonMenu.popupError.transform);
            photonMenu.popupErrorButtonTxt = Comp<Text>("Label", Comp<Button>("Ok", photonMenu.popupError.transform).transform);

            // The loading bar of the way into a match: GetChild(0).GetChild(1) is the filled bar,
            // its child 0 the percent text; an arena picture per arena, the one of the match shown.
            Transform bar = Obj("Bar", menu.loading_bar.transform).transform;
            Comp<Image>("Frame", bar);
            Comp<Text>("Percent", Comp<Image>("Fill", bar).transform);
            menu.arenaShips = new Transform[ArenaCount];
            for (int i = 0; i < ArenaCount; i++)
            {
                menu.arenaShips[i] = Obj("Arena" + (i + 1), menu.loading_bar.transform).transform;
            }

            // The host game screen (MainMenu.OpenHostGame shows it).
            HostGameManager host = Inactive(Comp<HostGameManager>("HostGame", menu.transform));
            menu.hostObj = host.gameObject;
            menu.hostGameManager = host;
            photonMenu.hostGameManager = host;
            host.panelListItem = Obj("RoomList", host.transform).transform;
            host.contentRooms = Comp<RectTransform>("Content", host.panelListItem);
            host.roomItemList = new System.Collections.Generic.List<Transform>();
            host.roomItemGO = Make(BuildRoomItem, true)[0];
            host.waitRoom = Inactive(Comp<RectTransform>("WaitRoom", host.transform));
            host.popupJoinroom = Inactive(Comp<RectTransform>("PopupJoinRoom", host.transform));
            host.IDRoomField = Comp<InputField>("RoomID", host.popupJoinroom);
            host.panelEnterPass = Inactive(Comp<RectTransform>("PopupEnterPass", host.transform));
            host.enterPassField = Comp<InputField>("Password", host.panelEnterPass);
            host.enterPassOKBtn = Comp<Button>("Ok", host.panelEnterPass);
            host.popupCreateRoom = Inactive(Comp<RectTransform>("PopupCreateRoom", host.transform));
            host.roomNameCreateField = Comp<InputField>("Name", host.popupCreateRoom);
            host.roomPassCreateField = Comp<InputField>("Password", host.popupCreateRoom);
            host.roomMaxPlayerCreateField = Comp<InputField>("MaxPlayers", host.popupCreateRoom);

            // The roster rows: a kick button with its label, the host and guest labels found by name,
            // three skill icons.
            host.playerItemList = new System.Collections.Generic.List<PlayerItem>();
            for (int i = 0; i < 8; i++)
            {
                PlayerItem row = Comp<PlayerItem>("Player" + i, host.waitRoom);
                row.kickBtn = Comp<Button>("Kick", row.transform);
                Comp<Text>("Label", row.kickBtn.transform);
                row.textIsMaster = Comp<Text>("master_txt", row.transform);
                row.textIsMember = Comp<Text>("member", row.transform);
                row.skillImgArr = new Image[3];
                host.playerItemList.Add(row);
            }
        }

        // A row of the host room list.
        static void BuildRoomItem()
        {
            UI("RoomItem", null, typeof(RoomItem));
        }
    }
}
