/*
 * Holds VIP info and an exchange-order record as inspector-assigned fields.
 */
using UnityEngine;

public class BVipCenter : MonoBehaviour
{
    public BVipInfo VipMsg;
    public BCVipExchangeOrderInfo ExchangeOrder;
}
