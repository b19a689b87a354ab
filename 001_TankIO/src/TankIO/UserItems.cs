using UnityEngine;
using System;
#if GAMESPARKS_BUILD
using System.Data.SqlClient;
using GameSparks.Api.Messages;
#endif
namespace TankIO
{
    [Serializable]
    public class UserItem
    {
        public int rankID;
        public string UID;
        public long Score;
        public string DisplayName;
        public string CountryCode;
        public byte vip;
        private int exp;
        public int Level;
        public bool isOnline = false;
        public Sprite avatarSpr;
        private string avatar;
        public double ts;
        public bool candel = true;
        public UserItem(ApplicationUser user)
        {
            this.UID = user.userID;
            this.Score = user.Score;
            this.DisplayName = user.displayName;
            this.avatarSpr = user.avatarSpr;
        }
        public UserItem()
        {
        }
        public int EXP
        {
            get { return exp; }
            set
            {
                exp = value;
                GetLevel();
            }
        }
        private void GetLevel()
        {
            int xp = this.EXP;
            int realLevel = 0;
            int enterXp = 0;
            if (xp >= ApplicationUser.AllEXPForLevel[ApplicationUser.AllEXPForLevel.Length - 1])
            {
                realLevel = ApplicationUser.AllEXPForLevel.Length;
                enterXp = ApplicationUser.AllEXPForLevel[realLevel - 1];
            }
            else
            {
                for (int i = 0; i < ApplicationUser.AllEXPForLevel.Length - 1; i++)
                {
                    if (EXP > ApplicationUser.AllEXPForLevel[i] - 1 && EXP < ApplicationUser.AllEXPForLevel[i + 1])
                    {
                        realLevel = i + 1;
                        break;
                    }
                }
                enterXp = xp - ApplicationUser.AllEXPForLevel[realLevel - 1];
            }
            this.Level = realLevel;
        }
        public string Avatar
        {
            get { return avatar; }
            set
            {
                avatar = value;
                GetAvatar();
            }
        }
        private void GetAvatar()
        {
            if (string.IsNullOrEmpty(avatar))
            {
                this.avatarSpr = GameSparksManager.Instance.defaultIcon;
            }
            else
            {
                string[] s = avatar.Split('|');
                if (s[0] == "1")
                {
                    this.avatarSpr = GameSparksManager.Instance.avatarIcon[int.Parse(s[1])];
                }
                else
                {
                    GameSparksManager.Instance.GetAvatar(this);
                }
            }
        }
        public override string ToString()
        {
            return "ID: " + rankID + " $oid: " + UID + " Score " + Score + " DisplayName " + DisplayName + " EXP " + EXP + " Avatar " + Avatar;
        }
    }
    public class UserInfomation : UserItem
    {

        public int battle;
        public int rankno1;
        public int galaxystone;
        public int destroy;
        public int beststreak;
        public UserInfomation()
        {

        }
    }
}
