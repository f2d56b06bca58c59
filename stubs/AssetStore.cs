// Plain stand-ins for asset-store code the scripts name: EasyRoads3D (only a `using`) and the
// vehicle camera RCC_Camera, which the level only switches off.
namespace EasyRoads3D {
}

public class RCC_Camera : UnityEngine.MonoBehaviour {
}
