using UnityEngine;
using NCMB;
using Parse;
using IG2;

public class csLocalizeManager : MonoBehaviour
{
   
	// Use this for initialization
	void Start ()
    {
	
	}

    // Update is called once per frame
    void Update ()
    {
	
	}

    /// <summary>
    /// Returns its input unchanged.
    /// </summary>
    static string ST(string _string)
    {
        return _string;
    }
}
