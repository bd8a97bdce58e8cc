using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The guest. A tap serves what is ready, the foods in the bowl and every ticked drink or snack,
/// and leaves their price as coins; the next tap collects the coins into the level's score.
/// </summary>
public class GuestController : MonoBehaviour, IPointerClickHandler
{
    public int m_coin;

    public void OnPointerClick(PointerEventData eventData)
    {
        GameSceneController game = GameObject.Find("GameControllerPanel").GetComponent<GameSceneController>();
        if (m_coin > 0)
        {
            game.m_score += m_coin;
            m_coin = 0;
            game.ViewCoinExp();
            return;
        }
        for (int i = 0; i < game.BowlFoods.Count; i++)
        {
            m_coin += GameData.FoodCost[game.BowlFoods[i]].m_Coin;
        }
        game.BowlFoods.Clear();
        for (int i = 0; i < 16; i++)
        {
            FoodBtnScript food = game.FoodBtn[i].GetComponent<FoodBtnScript>();
            if (food.FoodType == "Food" || !food.ClickFlag)
                continue;
            food.ClickFlag = false;
            // An empty snack can still be ticked; the guest takes it but pays nothing for it.
            if (food.FoodCount > 0)
                m_coin += GameData.FoodCost[i].m_Coin;
            food.DecreaseCount();
        }
    }
}
