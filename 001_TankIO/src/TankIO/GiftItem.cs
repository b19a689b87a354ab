using UnityEngine;
using System;
#if GAMESPARKS_BUILD
using System.Data.SqlClient;
using GameSparks.Api.Messages;
#endif
namespace TankIO
{
    [Serializable]
    public class GiftItem
    {
        // Joins the fields of a gift's content (coin, gem, EXP, energy).
        public const string SPLIT_CHAR = "|";
        public TypeGift typeGift;
        public string UID;
        public string DisplayName;
        public string content;
        public bool received = false;
        public bool iamreceived = false;
        public double ts;
        public Sprite avatarSpr;
        private string avatar;
        public enum TypeGift
        {
            NONE,
            SENDTO,
            SENDFROM,
            REQUESTENERGYTO,
            REQUESTENERGYFROM,
            INVITE
        };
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
                string[] avatarParts = avatar.Split('|');
                if (avatarParts[0] == "1")
                {
                    this.avatarSpr = GameSparksManager.Instance.avatarIcon[int.Parse(avatarParts[1])];
                }
                else
                {
                    GameSparksManager.Instance.GetAvatar(this, avatarParts[1]);
                }
            }
        }
    }
}
