/*
 * Holds a SkillDetailPanel reference; its Start, SkipAdd and Update methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;
using TankIO;

namespace TankIO {
	public class SkipAddNum : MonoBehaviour
	{
		public SkillDetailPanel skillscr;
	
		void Start()
		{

		}	
	

		public void SkipAdd()
		{
		
		}
		
		void Update ()
		{
			
		}
	}
}
