/*
 * A serializable group of the game-over screen labels, which lets them be set in the inspector as
 * one field on GameController.
 */
using UnityEngine;

[System.Serializable]
public class GameOverUILabels
{
    public UILabel distanceLabel;
    public UILabel bonusDistanceLabel;
    public UILabel totalDistanceLabel;
    public UILabel coinsCollectedLabel;
    public UILabel newRecordLabel;
    public UILabel titleLabel;
}
