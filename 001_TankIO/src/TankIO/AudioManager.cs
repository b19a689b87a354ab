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
    public class AudioManager : MonoBehaviour
    {
            public static void Play3D(AudioClip clip, Vector3 position, float volume = 1) { } // TODO(skeleton)
            public static void PlayMusic(int index) { } // TODO(skeleton)
            public static AudioManager GetInstance() { return default(AudioManager); } // TODO(skeleton)
            public AudioSource musicSource;
    }
}
