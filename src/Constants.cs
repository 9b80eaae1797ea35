/*
 * Static holder for one shared string, DIlog.MESSAGE_SUCCESS, which starts empty.
 */
using UnityEngine;

public class Constants : MonoBehaviour 
{
    public class DIlog
    {
        public static string MESSAGE_SUCCESS=string.Empty;
    }
}
