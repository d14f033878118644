/*
 * Two callback signatures: one takes no arguments and one receives a CEvent.
 */
using UnityEngine;

    public delegate void EventHandlerFunction();
    public delegate void DataEventHandlerFunction(CEvent e);
