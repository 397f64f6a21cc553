/*
 * Plays the scan sound on every second call: the second, the fourth and so on.
 */
using UnityEngine;

public class P007ScanLayer : MonoBehaviour {

    private int time;
    public void PlayScanSound(){
        time ++;
        if(time %2 == 0){
            Common.PlaySoundEffect("P007:p007_scan");
        }
    }
}
