/*
 * Holds a room entry unpacked from a networking RoomInfo. Assigning the RoomInfo property
 * immediately re-parses the room's name and custom properties into the public fields, and
 * assigning null resets the id and names.
 */
using UnityEngine;

namespace TankIO
{
    public class CustomRoomInfo
    {
        public enum TypeOfRoom
        {
            HOST = 0,
            RANDOM
        }
        public TypeOfRoom typeOfRoom;
        public int RoomID;
        public string roomName, roomPass, masterName;
        public byte PlayerCount,MaxPlayer;
        public double TimeEndGame;

        private RoomInfo roomInfo;

        public CustomRoomInfo()
        {

        }
        public RoomInfo RoomInfo {
            set
            {
                roomInfo = value;
                OnChangeRoomOptions();
            }
            get
            {
                return roomInfo;
            }
        }

        private void OnChangeRoomOptions()
        {
            if(roomInfo == null)
            {
                // -1 marks no room. roomPass, the player counts and TimeEndGame keep their
                // previous values.
                RoomID = -1;
                roomName = string.Empty;
                masterName = string.Empty;
                return;
            }
            string[] split = roomInfo.Name.Split('|');
            // The name is read as "TYPE|id", so "HOST|12" gives HOST and RoomID 12. A name without
            // '|' or with a non-numeric id throws here.
            RoomID = System.Int32.Parse(split[1]);
            if (split[0].ToUpper() == "HOST")
            {
                typeOfRoom = TypeOfRoom.HOST;
                // Each property is read only when its key exists, so a missing key leaves the
                // earlier value in place.
                if (roomInfo.CustomProperties.ContainsKey("roomName"))
                    roomName = (string)roomInfo.CustomProperties["roomName"];
                if (roomInfo.CustomProperties.ContainsKey("masterClientRoom"))
                    masterName = (string)roomInfo.CustomProperties["masterClientRoom"];
                if (roomInfo.CustomProperties.ContainsKey("roomPass"))
                    roomPass = (string)roomInfo.CustomProperties["roomPass"];
                if (roomInfo.CustomProperties.ContainsKey("timeEndGame"))
                    TimeEndGame = (double)roomInfo.CustomProperties["timeEndGame"];
            }
            else
            if (split[0].ToUpper() == "RANDOM")
                typeOfRoom = TypeOfRoom.RANDOM;
        }
    }
}
