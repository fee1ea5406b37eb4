/*
 * Runs in the editor as well as in play mode, so the grid can be laid out without playing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CreateModeNodes : MonoBehaviour
{
	[SerializeField]
	private GameObject modePrefab;

	[SerializeField]
	private UIGrid grid;

	private Transform parent;

	private ModeDB modeDB;

	[ExecuteInEditMode]
	private void OnEnable()
	{
		// In play mode only the GameManager reset happens. The grid lookup and Reposition below
		// run just in the editor.
		if (Application.isPlaying)
		{
			GameManager.Instance.Reset();
			return;
		}
		if (!grid)
		{
			grid = GetComponentInChildren<UIGrid>();
		}
		parent = grid.transform;
		grid.Reposition();
	}
}
