using UnityEngine;

/// <summary>
/// Debug menu drawn on each OnGUI pass: a toggle button at the top-left opens a column of controls
/// at x 120, moved down 40 pixels at a time by the increaseHeight closure. The controls show coins
/// and race index, zero the coins, add the amount typed in the text field (starting at 1000, and
/// kept at its last value when the text doesn't parse), clear bought cars, mark the first color
/// bought, reset race progress, mark every task finished and flag the next play as a first play.
/// </summary>
public class CheateMenu : ServicesProviderCommon
    {
        private int coins = 1000;
        private bool IsCheatEnable;

        float shiftX = 120;
        float leftSide = 0f;

        private void Awake()
        {
        }

        private void OnGUI()
        {
            if (GUI.Button(new Rect(0, 0, 200, 50), "Cheats"))
            {
                IsCheatEnable = !IsCheatEnable;
            }

            if (IsCheatEnable == false)
            {
                return;
            }

            if (IsCheatEnable)
            {
                var yShift = 40f;

                System.Action increaseHeight = () => { yShift += 40f; };

                GUI.TextArea(new Rect(shiftX, yShift, 100, 40), "coins: " + CommonDataLoader.PlayerData.Coins);
                increaseHeight();
                GUI.TextArea(new Rect(shiftX, yShift, 100, 40), "Racelevel: " + CommonDataLoader.PlayerData.RaceIndex);

                if (GUI.Button(new Rect(shiftX + 100, yShift, 100, 40), "Clear coins"))
                {
                    CommonDataLoader.PlayerData.SetCoins(0);
                }

                increaseHeight();

                if (GUI.Button(new Rect(shiftX, yShift, 100, 40), "add coins"))
                {
                    CommonDataLoader.PlayerData.IncrementCoins(coins);
                }
                int parsedCoins;
                if (int.TryParse(GUI.TextField(new Rect(shiftX + 100, yShift, 100, 40), coins.ToString(), 25), out parsedCoins))
                {
                    coins = parsedCoins;
                }

                increaseHeight();

                if (GUI.Button(new Rect(shiftX, yShift, 200, 40), "remove bought cars"))
                {
                    CommonDataLoader.ClearBoughtCars();
                }

                increaseHeight();

                if (GUI.Button(new Rect(shiftX, yShift, 200, 40), "set first color is bought"))
                {
                    CommonDataLoader.SetBoughtFirstColor();
                }

                increaseHeight();

                if (GUI.Button(new Rect(shiftX, yShift, 200, 40), "celar level progress"))
                {
                    CommonDataLoader.PlayerData.RaceIndex = 0;
                }

                increaseHeight();

                if (GUI.Button(new Rect(shiftX, yShift, 200, 40), "finished tasks"))
                {
                    CommonDataLoader.PlayerData.TasksData.Tasks.ForEach(x => x.IsFinished = true);
                }

                increaseHeight();

                if (GUI.Button(new Rect(shiftX, yShift, 200, 40), "clearFirstStart"))
                {
                    CommonDataLoader.PlayerData.IsFirstPlay = true;
                }

                increaseHeight();

            }
        }
    }
