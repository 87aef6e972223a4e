// Stand-in for the Item Display Placement Helper mod: its axis editor keeps the selected object.
using UnityEngine;

namespace ItemDisplayPlacementHelper.AxisEditing
{
    public class EditorAxisController : MonoBehaviour
    {
        public static EditorAxisController Instance;
        public Transform selectedObject;

        private void Awake() => Instance = this;

        public void SetSelectedObject(Transform selectedObject) => this.selectedObject = selectedObject;
    }
}
