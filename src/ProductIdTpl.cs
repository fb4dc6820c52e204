using UnityEngine;

/// <summary>
/// Store product codes of each diamond shop commodity.
/// </summary>
public class ProductIdTpl : ScriptableObject
{
    public ProductIdTplItem[] tpls;
}

[System.Serializable]
public class ProductIdTplItem
{
    public int shopId;
    public string lorvara_googleplay;
    public string lorvara_appstore;
    public string lj_appstore;
    public string lorvara_web;
}
