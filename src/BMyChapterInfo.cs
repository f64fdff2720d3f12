/*
 * Holds a chapter ID and copies it to and from its BSaving save record.
 */
using UnityEngine;

public class BMyChapterInfo {

	public int ID;
	
	public void FromSaving(BSaving.SFChapterInfo _saving)
	{
		ID=_saving.ID;	
	}
	
	public BSaving.SFChapterInfo AsSaving
	{
		get{
			BSaving.SFChapterInfo _saving=new BSaving.SFChapterInfo(){ID=ID};
			return _saving;
		}
	}
	
}
