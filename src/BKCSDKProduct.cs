/*
 * Two plain data holders for the Mz SDK. BKMzLevelUpData carries server and role details, and
 * BKMzPayData adds order id, money, ratio and goods. Each has a parameterless constructor that
 * fills fixed sample values and a constructor that copies every argument. SDKConnecter.MzPay
 * builds BKMzPayData from ICWebCenter.CENTER, using its ACC as playerName.
 */
using UnityEngine;

public class BKMzLevelUpData
{
    public string serverId;
    public string serverName;
    public string playerName;
    public int roleLevel;

    public BKMzLevelUpData()
    {
        serverId = "1";
        serverName = "雪之痕";
        playerName = "赵子龙";
        roleLevel = 21;
    }

    public BKMzLevelUpData(string _serverId, string _serverName, string _playerName, int _roleLevel)
    {
        this.serverId = _serverId;
        this.serverName = _serverName;
        this.playerName = _playerName;
        this.roleLevel = _roleLevel;
    }
}

public class BKMzPayData
{
    public string serverId;
    public int rolelevel;
    public string serverName;
    public string playerName;
    public string orderId;
    public int money;
    public int ratio;
    public string goods;
    public BKMzPayData()
    {
        serverId = "1";
        rolelevel = 21;
        serverName = "雪之痕";
        playerName = "赵子龙";
        orderId = string.Empty;
        money = 1;
        ratio = 10;
        goods = "金币";
    }

    /// <summary>
    /// The parameter order differs from BKMzLevelUpData: the role level comes second, before the
    /// server name.
    /// </summary>
    public BKMzPayData(string _serverId, int _rolelevel, string _serverName, string _playerName, string _orderId, int _money, int _ratio, string _goods)
    {
        this.serverId = _serverId;
        this.rolelevel = _rolelevel;
        this.serverName = _serverName;
        this.playerName = _playerName;
        this.orderId = _orderId;
        this.money = _money;
        this.ratio = _ratio;
        this.goods = _goods;
    }
}
