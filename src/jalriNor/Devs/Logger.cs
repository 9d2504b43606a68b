/*
 * Sends messages to Unity's console: D logs a plain message, and E logs an error, either as a
 * message or as an exception's ToString text.
 */
using System;
using UnityEngine;

namespace jalriNor.Devs
{
    public static class Logger
    {
        public static void D(string message)
        {
            Debug.Log(message);
        }

        public static void E(string message)
        {
            Debug.LogError(message);
        }

        public static void E(Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
