using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race scene's UI, wired by the scene and read by the race scripts.
/// </summary>
public class UIManager : MonoBehaviour {

	public GameObject gamePlay_mode1;
	public GameObject gamePlay_mode2;
	public GameObject wrong_direction;
	public GameObject complete_positions;
	public GameObject fail_positions;
	public GameObject game_complete_reward;
	public GameObject buttons_control;
	public GameObject tilt_control;
	public GameObject LevelComplete;
	public GameObject game_complete_panel;
	public GameObject rate_us_panel;
	public GameObject LevelFail;

	public Text cash_text;
	public Text complete_level_text;
	public Text fail_level_text;
	public Text fail_cash_text;
	public Text lap_text;
	public Text position_text;
	public Text time_text;

}
