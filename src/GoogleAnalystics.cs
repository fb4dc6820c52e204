/*
 * Every method of the analytics class below is static and has an empty body. Calls such as Init,
 * SendEvent or SendProductPurchase return at once, send nothing and keep no state, and they can be
 * made in any order.
 */
using UnityEngine;

using System;

public class GoogleAnalystics
{
    public static void Init(string trackId)
    {
    }

    public static void SetAutoTrackingUncaughtException()
    {
    }

    public static void EnableAutoActivityTracking()
    {
    }

    public static void SetSampleRate(double rate)
    {
    }

    public static void ReportGameStart()
    {
    }

    public static void ReportGameStop()
    {
    }

    public static void SetScreenName(String screenName)
    {
    }

    public static void SendScreenView()
    {
    }

    /// <summary>
    /// The label and value defaults of null and 0 are never read, since the body is empty.
    /// </summary>
    public static void SendEvent(string category, string action, string label = null, long value = 0)
    {
    }

    public static void SendSocial(String social, String action, String target = null)
    {
    }

    public static void SendTiming(string category, long value, String name = null, String label = null)
    {
    }

    public static void SendException(string description, bool isFatal)
    {
    }

    public static void DisableAutoActivityTracking()
    {
    }

    /// <summary>
    /// This method is private and empty, so it cannot set dry run from outside the class and does
    /// nothing from inside it.
    /// </summary>
    private static void SetDryRun(bool status)
    {
    }

    public static void DispatchLocalHits()
    {
    }

    public static void SendProductImpression(string id, string name, int position, string category = null, string brand = null, string variant = null)
    {
    }

    public static void SendProductAction(string id, string name, string action, int position, string category = null, string brand = null, string variant = null)
    {
    }

    /// <summary>
    /// Price, quantity and transactionId are accepted and dropped like every other argument here.
    /// </summary>
    public static void SendProductPurchase(string id, string name, int quantity, double price, string transactionId = null, string category = null, string brand = null, string variant = null)
    {
    }
}
