/*
 * Serializable ad event data that adds a native ad type string.
 */
using System;
using UnityEngine;
using Tapdaq;

namespace Tapdaq
{
	[System.Serializable]
	public class TDNativeAdEvent : TDAdEvent
	{
		public string nativeType;
	}
}
