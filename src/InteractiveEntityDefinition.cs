/*
 * Copies an InteractiveObject data row into a definition and lazily resolves its skill row from
 * DataModel.
 */
using UnityEngine;
using SimpleJSON;

public class InteractiveEntityDefinition : EntityDefinition {
	public string 	templateId;
	public string skillId;	//Not template id
	/// <summary>
	/// Stays -1 until the constructor assigns the row's Cost.
	/// </summary>
	private int _cost 		= -1;

	public string icon;
    
	public string asset;
	
	private SkillDataModel _skillDataModel;
	
	public InteractiveEntityDefinition(InteractiveObject dataModelObj) {
		this.templateId = dataModelObj.Id;
		this.cost = dataModelObj.Cost;
		this.icon = dataModelObj.IconSpriteName;
		this.asset = dataModelObj.AssetName;
        this.skillId = dataModelObj.SkillId;
	}
	
	//-------------------- Properties --------------------	
	public int cost
	{
		get { return _cost; }
		set { _cost = value; }
	}
    
    public SkillDataModel skillDataModel
    {
        get {
            // A null skillId gives no skill. An id absent from Skills also yields null and is
            // looked up again on the next access, while a found row is cached.
            if (skillId == null)
            {
                return null;
            }
            
            if (_skillDataModel == null && DataModel.current.Skills.ContainsKey(skillId) == true)
            {
                _skillDataModel = DataModel.current.Skills[skillId];
            }
            return _skillDataModel; 
        }
    }

}
