using UnityEngine;

// 可穿过的平台
public class PlatformType : MonoBehaviour
{
}
