/*
 * Spawns the display model of the pickup chosen by the console command as a child of this object,
 * exposes the enabled component statically, and selects its transform in the axis editor.
 */
using RoR2;
using UnityEngine;
using ItemDisplayPlacementHelper.AxisEditing;

namespace PickupRenderer
{
    public class PickupObject : MonoBehaviour
    {
        public static PickupDef pickupDef = null;
        public static PickupObject instance;

        public void OnEnable()
        {
            instance = this;
        }

        public void OnDisable()
        {
            instance = null;
        }

        private void Awake()
        {
            if (pickupDef != null)
            {
                GameObject pickupObject = Instantiate(pickupDef.displayPrefab, Vector3.zero, Quaternion.identity, transform);
                // Only the spawned root gets this layer; its children keep their own.
                pickupObject.layer = 10;
            }
        }

        private void Start()
        {
            // Select the pickup object in Item Display Placement Helper
            EditorAxisController.Instance.SetSelectedObject(transform);
        }
    }
}
