/*
 * Holds inspector-set lists. LomList.DialogPop passes rwgllist to Gailv.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MaijiaManager : MonoBehaviour
{
    public List<renwuData> rdlist;
    public List<Gailv> rwgllist;
    public Renwuxinxi rx;
}
