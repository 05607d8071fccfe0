/*
 * Keeps one CardFilter and forwards every call straight to it, so each panel that finds this
 * component reads and changes the same filter. A grade, cost or keyword change made by the
 * screening panel therefore shows up in the next GetCardsByFilter call from the page panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardFilterView : MonoBehaviour {

    /// <summary>
    /// Created along with the component and never replaced, so every caller of this view works on
    /// the same filter state.
    /// </summary>
    private CardFilter _cardFilter = new CardFilter();
   
    public List<Card> GetCardsByFilter() {
        return _cardFilter.GetByCustomList();
    }

    public List<int> GetColors() {
        return _cardFilter.Colors;
    }

    public bool IsDefaultIngoreHasCards() {
        return _cardFilter.IsDefaultIngoreHasCards();
    }

    public void ResetData(bool color, bool grade, bool cost, bool job, bool keywords, bool hascard, bool sell, bool diamondcard) {
        _cardFilter.ResetData(color, grade, cost, job, keywords, hascard, sell, diamondcard);
    }

    public void SetColors(List<int> colors) {
        _cardFilter.ChangeColor(colors);
    }

    public void ChangeGrade(int grade) {
        _cardFilter.ChangeGrade(grade);
    }

    public void ChangeCost(int cost) {
        _cardFilter.ChangeCost(cost);
    }

    public void ChangeJob(int job) {
        _cardFilter.ChangeJob(job);
    }

    public void ChangeHasCrads(bool isOn) {
        _cardFilter.ChangeHasCrads(isOn);
    }

    public void ChangeSell(bool isOn) {
        _cardFilter.ChangeSell(isOn);
    }

	public void ChangeDiamondCard(bool isOn)
	{
		_cardFilter.ChangeDiamondCard(isOn);
	}

    public void ChangeKeywords(string val) {
        _cardFilter.ChangeKeywords(val);
    }

}
