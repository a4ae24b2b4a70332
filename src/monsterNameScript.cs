/*
 * Shows the stored monster name in a UILabel at Start. The key is "monster_<id>_name", where id is
 * the "0MonsterID" int (default 0); if no name is stored, the label shows "CRAZY MONSTER".
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class monsterNameScript : MonoBehaviour
{
    public UILabel myLabel;

    public virtual void Start()
    {
        myLabel.text = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("monster_", PlayerPrefs.GetInt("0MonsterID", 0).ToString()), "_name"), "CRAZY MONSTER");
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
