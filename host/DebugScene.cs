// The Debug scene: the developers' test scripts, the node socket client and the nearby rooms' screen, each on an object as the editor had set them.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static class DebugScene
	{
		public static void Build()
		{
			// DebugFPS and the nearby rooms read GameManager, as the menu does.
			Add<ManagerInit>(Obj("ManagerInit"), "prefab", Data.GameManagerPrefab(), "defaultMode", "");
			Add<Test>(Obj("Test"));
			Add<CameraTest>(Add<Camera>(Obj("Camera")).gameObject);
			Add<JoystickTest>(Obj("JoystickTest"));
			Add<TestNodejs>(Obj("TestNodejs"));

			// A car with no ground under it, so no gravity: N pushes it, TrackObj follows it.
			GameObject car = Obj("Car");
			Add<Rigidbody>(car).useGravity = false;
			Add<VehicleNitro>(car);
			Add<TrackObjTest>(Obj("TrackObj"), "trans", car.transform);

			GameObject root = Obj("UI Root");
			Add<DebugFPS>(Label("DebugFPS", root, "").gameObject);

			GameObject nearby = Obj("Nearby", root);
			GameObject menu = Obj("NearbyMenu", nearby);
			Add<CreateRoomButton>(Button("CreateRoom", menu, "CREATE ROOM"));
			Add<JoinToRoom>(Button("JoinRoom", menu, "JOIN ROOM"));
			UIGrid rooms = Add<UIGrid>(Obj("Rooms", menu));
			GameObject lobby = Obj("Lobby", nearby, false);
			GameObject cancel = Button("Cancel", lobby, "CANCEL");
			GameObject room = EngineLoop.CreatePrefab("Room");
			Add<UIButton>(room);
			Label("Label", room, "");
			Add<OdaOlustur>(room);
			NearbyController controller = Add<NearbyController>(nearby, "roomPrefab", room, "roomGrid", rooms, "lobbyPanel", lobby, "menuPanel", menu);
			cancel.GetComponent<UIButton>().onClick.Add(new EventDelegate(controller, "CancelMultiplayer"));
		}

		static GameObject Button(string name, GameObject parent, string caption)
		{
			GameObject go = Sprite(name, parent).gameObject;
			Add<UIButton>(go);
			Label("Label", go, caption);
			return go;
		}
	}
}
