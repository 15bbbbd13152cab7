using System.Xml.Linq;
using UnityEngine.Scripting;

/// <summary>
/// Gives the local player the quest named by ID, unless an in-progress quest with the same ID
/// already exists.
/// </summary>
public class MinEventActionGiveQuestRebirth : MinEventActionRemoveBuff
{
    private string ID = "";

    public override void Execute(MinEventParams _params)
    {
        if (GameManager.IsDedicatedServer)
        {
            return;
        }
        EntityPlayerLocal player = _params.Self as EntityPlayerLocal;
        if (player == null)
        {
            return;
        }
        // An unknown ID yields no quest, and the action ends quietly.
        Quest q = QuestClass.CreateQuest(ID);
        if (q == null)
        {
            return;
        }
        if (q != null)
        {
            QuestClass questClass = q.QuestClass;
            if (questClass != null)
            {
                // The duplicate check ignores case and only considers in-progress quests, so
                // completed or failed copies do not block re-adding.
                for (int i = 0; i < player.QuestJournal.quests.Count; i++)
                {
                    if (player.QuestJournal.quests[i].CurrentState == Quest.QuestState.InProgress)
                    {
                        if (player.QuestJournal.quests[i].ID.ToLower() == ID.ToLower())
                        {
                            GameManager.ShowTooltip(player, Localization.Get("questunavailable"));
                            return;
                        }
                    }
                }
                player.QuestJournal.AddQuest(q, true);
            }
        }
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        if (base.ParseXmlAttribute(_attribute))
        {
            return true;
        }
        XName name = _attribute.Name;
        if (name == null)
        {
            return false;
        }
        if (name == "ID")
        {
            ID = _attribute.Value;
            return true;
        }
        return false;
    }
}
