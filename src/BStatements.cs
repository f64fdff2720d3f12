/*
 * Condition system used to gate achievements: each BAExpressions compares two operands with a
 * sign, and CommonStatement is true only when every expression in its list is true. Operands are
 * either constant strings or BAGameData values, compared as text for equality and containment or
 * parsed as floats for ordering.
 */
using UnityEngine;
using System;
using NL;

#region Main Expressions
[Serializable]
public class BAExpressions
{
	public enum ExpressionSign
	{
		esTrue =0,
		esFalse,
		esEqual ,
		esLager,
		esLesser,
		esNonEqual,
		esIn,
		esNotIn
	}
	
	[Serializable]
	public class ExpressionsData
	{
		public BAGameData.GameDataType type = BAGameData.GameDataType.dtConst;
		public string data;
		public string ExpressData
		{
			get
			{
				if(type== BAGameData.GameDataType.dtConst)
				{
					
					return data;
				}
				return BAGameData.Data(type);
				
			}
		}
		
		/// <summary>
		/// Text that does not parse gives 0, so "abc" compares as 0.
		/// </summary>
		public float ExpressDataByNum
		{
			get
			{
				float result=0;
				
				string strResult=ExpressData;
				
				try
				{
					float.TryParse(strResult, out result);
				}
				catch{};
				
				return result;
				
			}
		}
	}
	
	public ExpressionsData Left;
	public ExpressionSign Sign;
	public ExpressionsData Right;
	
	
	
	public bool Result
	{
		get
		{
			return ComputerResult();
		}
	}
	
	/// <summary>
	/// A sign value outside the listed cases keeps the initial true.
	/// </summary>
	private bool ComputerResult()
	{
		bool result = true;
		
		switch(Sign)
		{
		case ExpressionSign.esTrue: result = true; break;
		case ExpressionSign.esFalse :result = false; break;
		// Plain text comparison: "1" and "1.0" are unequal here though they parse to the same
		// number.
		case ExpressionSign.esEqual:       result = (Left.ExpressData == Right.ExpressData);      break;
		case ExpressionSign.esNonEqual:    result = (Left.ExpressData != Right.ExpressData);	    break;
		case ExpressionSign.esLager :   result = (Left.ExpressDataByNum> Right.ExpressDataByNum);   break;
		case ExpressionSign.esLesser:   result = (Left.ExpressDataByNum < Right.ExpressDataByNum);  break;
		// esIn tests whether the left text occurs inside the right text, so "b" is in "abc".
		case ExpressionSign.esIn:     result =Right.ExpressData.IndexOf(Left.ExpressData)>=0;
			break;
		case ExpressionSign.esNotIn :result = Right.ExpressData.IndexOf(Left.ExpressData)<0;
			break;
		}
		
		return result;
	}
	
}
#endregion

#region CommonStatement

[Serializable]
public class CommonStatement
{
	
	#region Properties

	public BAExpressions [] ExpressList;

	public bool StatementResult
	{
		get
		{
			return GetFullExpress();
		}
	}
	#endregion
	
	#region Method
	/// <summary>
	/// A null list counts as true, and evaluation stops at the first false expression.
	/// </summary>
	private bool GetFullExpress()
	{
		if(ExpressList==null)
		{
			return true;	
		}
		for(int i=0; i< ExpressList.Length;i++)
		{
			if(!ExpressList[i].Result)
			{
				return false;
			}
		}
		return true;
	}
	
	#endregion
}
#endregion
