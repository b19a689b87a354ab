using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using GameSparks.Api.Responses;
using GameSparks.Api.Messages;

namespace TankIO
{
    public class HUDController : MonoBehaviour
    {
            public Text label;
            public Image procress_img;
            public GameObject kingHat;
            public Slider healthSlider;
            public Text healthNum_txt;
            public Image healthBar_color;
            public Image vipIcon_obj;
            public Image icon_skill_img;
            public Text skillstatus_txt;
            public void SetDefaultUI() { } // TODO(skeleton)
            public Image beAttack;
    }
}
