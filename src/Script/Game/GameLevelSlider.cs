/*
 * Shows the player's level number and fills a slider with progress toward the next level. Nothing
 * here updates on its own, so DispGameLevel has to be called after ApplicationController.gameLevel
 * or gamePoint changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLevelSlider : MonoBehaviour
{
    // レベル用Slider.
    public Slider gameLevelSlider;
    // プレイヤーのレベルを表示するText.
    public TMPro.TextMeshProUGUI gameLevelText;
    // プレイヤーのレベルの最大.
    private const int GAME_LEVEL_MAX = 10;
    // 次のレベルに上がるために必要なポイント.
    private int[] nextGameLevelPoint =
        new int[] { 5000, // LV.1
        10000, // LV.2
        15000, // LV.3
        20000, // LV.4
        30000, // LV.5
        50000 ,// LV.6
        100000,// LV.7
        300000,// LV.8
        500000// LV.9
        }; 

    // レベルのTextとSliderの値を変更するメソッド.
    public void DispGameLevel ()
    {
        // レベルのテキスト.
        gameLevelText.text = ApplicationController.gameLevel.ToString();
        if (ApplicationController.gameLevel < GAME_LEVEL_MAX)
        {
            // 値を格納する用.
            float gageValue = 0;

            if (ApplicationController.gamePoint > 0)
            {
                // The level is 1-based while the table starts at index 0. For example, level 3
                // reads index 2 (15000), so 7500 points fill the slider to 0.5.
                int arrayGameLevelPoint = ApplicationController.gameLevel - 1;
                // 現在のゲームポイントを必要ポイント分で割り、描画する値を格納する.
                gageValue =
                    (float)ApplicationController.gamePoint /
                    (float)nextGameLevelPoint[arrayGameLevelPoint];
            }
            // レベルのSlider.
            gameLevelSlider.value = gageValue;
        }
        else
        {
            // At level 10 or higher the table is skipped and the slider is shown full.
            gameLevelSlider.value = 1f;
        }
    }
}
