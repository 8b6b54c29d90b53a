/*
 * Event argument that carries a single boolean value.
 */
using UnityEngine;
using UI;
using System;
using GameLogic;

namespace GameEvents
{
    public class BoolValue : EventArgs
    {
        public bool val { get; set; }
    }

  
}
