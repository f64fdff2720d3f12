/// <summary>
/// Row of the item table. The point weight is read through BDItemData.Point.
/// </summary>
public class BDItemInfo: IFRoot {
	public int	id;
	public string name;     //名字
	public string desc;     //描述
	public int	overlay;    //叠加
	public string	res;    //资源
	public float point;     //权重
	public string state;    //状态
	public string	property;//属性
	public float life;      //生命时长
	public string rank;     //等级
	public int UseType = 0; 	//使用类型
	public int MappingID = 0;	//支持一个物品使用同时读取另外一个物品的表现
	public string MappingRes;	//资源
	
}
