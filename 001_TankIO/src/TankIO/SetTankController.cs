/*
 * Shows the shared tank model group under Parent_obj whenever this object is enabled. For a chosen
 * skin, it activates the matching tank model and paints its meshes with the skin material.
 */
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;

namespace TankIO
{
    public class SetTankController : MonoBehaviour
    {
        public List<string> childTankID;
        public List<GameObject> childTankObj;
        public Transform Parent_obj;

        private void OnEnable()
        {
            InitTankObj();
        }

        public void InitTankObj()
        {
            childTankObj = TankModelGroup.instant.childTankObj;
            TankModelGroup.instant.transform.SetParent(Parent_obj);
            TankModelGroup.instant.transform.localPosition = Vector3.zero;
            TankModelGroup.instant.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            TankModelGroup.instant.transform.localScale = new Vector3(1, 1, 1);
        }

        public void SetTank(MainTankType.ChildTankType.TankSkin skin)
        {
            if (this.childTankObj.Count == 0)
                return;

            foreach (GameObject c in this.childTankObj)
            {
                c.transform.localPosition = Vector3.zero;
                c.gameObject.SetActive(false);
            }

            // The skin ID encodes the tank: its first character is a digit indexing mainTankTypes,
            // and its second is a lowercase letter with 'a' (97) as child 0, so "2b" picks main
            // type 2, child type 1.
            MainTankType.ChildTankType childTankType = GameSparksManager.Instance.configGame.mainTankTypes[int.Parse(skin.skinID[0].ToString())].childTankTypes[((byte)skin.skinID[1]) - 97];

            // childTankID must list IDs in the same order as childTankObj; an ID that is not found
            // gives -1, and the next line throws.
            int indexTank = this.childTankID.IndexOf(childTankType.tankID);

            this.childTankObj[indexTank].SetActive(true);
            Transform t = this.childTankObj[indexTank].transform.GetChild(0).GetChild(0);
             MeshRenderer[] meshes = t.GetComponentsInChildren<MeshRenderer>();

            foreach (MeshRenderer mr in meshes)
            {
                mr.material = skin.mainMaterial;
            }
        }
    }
}
