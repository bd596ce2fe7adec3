// Stand-in for UnityEngine.UI's Mask (engine not available here): nothing is drawn here, so it holds only its settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        [SerializeField]
        private bool m_ShowMaskGraphic = true;

        public bool showMaskGraphic
        {
            get { return m_ShowMaskGraphic; }
            set { m_ShowMaskGraphic = value; }
        }

    }
}
