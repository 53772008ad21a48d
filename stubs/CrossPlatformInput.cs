// Stand-in for Standard Assets' CrossPlatformInput: the on-screen joystick reads the same held axes as Input.
namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) { return UnityEngine.Input.GetAxis(name); }
	}
}
