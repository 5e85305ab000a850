using UnityEngine;
public class CheckPointTrigger : MonoBehaviour {
    bool passed;

	/// <summary>
	/// The player's first pass adds the race's checkpoint time to the countdown.
	/// </summary>
	void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.tag == "Player" && !passed)
        {
            passed = true;
            Race_Manager.access.addtime(Race_Manager.access.checkPoint_time);
        }
    }
}
