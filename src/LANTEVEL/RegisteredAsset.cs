/*
 * Keeps an integer id and a string name on a game object, both assigned together by Init.
 */
using Abilities;
using Landfall.TABS;
using UnityEngine;

namespace LANTEVEL
{
    public class RegisteredAsset : MonoBehaviour
    {
        public int id;

        public string name;

        public void Init(int id,string name)
        {
            this.id = id;
            this.name = name;
        }
    }
}
