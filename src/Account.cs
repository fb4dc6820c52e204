/*
 * Plain value struct holding account identifiers, mail and a mobile-binding flag.
 */
using UnityEngine;

public struct Account
{
	public string udid;
    public long userId;
    public string mail;
	public bool isBindMobile;
}
