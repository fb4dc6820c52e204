/*
 * One entry of the coin exchange history: assigning item stores a server result and redraws it
 * from the coinExchangeItems row at its lastTimes.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;

public class CoinExchangePanelItem : MonoBehaviour
{

    public UILabel txtCoinNum;
    public UILabel txtDiamondNum;
    public UILabel txtCrit;
    private Coin_exchangeDown _item;

    public Coin_exchangeDown item
    {
        get
        {
            return _item;
        }
        set
        {
            _item = value;
            UpdateContent();
        }
    }

    public void UpdateContent()
    {
        int countIndex = _item.lastTimes;
        CoinExchangeItem curItem = TPLManager.instance.coinExchangeItems[countIndex];
        // A multiplier above 1 shows the crit label; the coin amount is the row's coin times
        // is_crit, e.g. 1000 × 2 gives 2000.
        if (_item.is_crit > 1)
        {
            txtCrit.text = OTManager.Get("coin_exchange_crit",new string[1]{_item.is_crit.ToString()});
        }
        else
        {
            txtCrit.text = string.Empty;
        }
        txtCoinNum.text =(curItem.coin * _item.is_crit).ToString();
        txtDiamondNum.text = curItem.diamond.ToString();
    }

}
