/*
 * The second group challenge screen (tagged GCScreen2): PLManager hands it the challenge to show,
 * and GCTable2 draws that challenge's players from it.
 */
using UnityEngine;

public class GCScreen2 : MonoBehaviour
{
	public PLChallengeGameDataObject.PLChallengeGameData challengeGame;
}
