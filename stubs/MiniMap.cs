// Stand-in for the minimap asset (bl_MiniMap, bl_MMCompass): each only holds what it follows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MMCompass : MonoBehaviour
{
    public Transform Target;
}
