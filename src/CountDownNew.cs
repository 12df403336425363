/// <summary>
/// Runs a three-light start countdown. PlayAnimation resets the step counter to 3 and plays the
/// attached animation. Each clock call acts on the current step and then decrements it: it lights
/// the left, middle and right lights red in turn, turns all three green at 0, and at -1 hides the
/// object and switches the game to the play state. hide deactivates the object and its children and
/// resets the counter.
/// </summary>
public class CountDownNew : UnityEngine.MonoBehaviour {
    public UnityEngine.Texture2D LefAndRightRedTexture;
    public UnityEngine.Texture2D LeftANdRightGreenTexture;
    public UnityEngine.Texture2D MidRedTexture;
    public UnityEngine.Texture2D MidGreenTexture;
    public UnityEngine.GameObject LeftLed;
    public UnityEngine.GameObject MidLed;
    public UnityEngine.GameObject RightLed;

    private int countDown = 3;
    public void PlayAnimation()
    {
        countDown = 3;
        animation.Play();        
    }
    public void StopAnimation() {
        
        animation.Stop();
        
    }
    

    public void clock(){

        switch (countDown) {
        case 3:
            AudioController.playSound(AUDIO_NAME.CountDown);  
                LeftLed.guiTexture.texture = LefAndRightRedTexture;
            break;
                case 2:
                MidLed.guiTexture.texture = MidRedTexture;
                    break;
                case 1:
                RightLed.guiTexture.texture = LefAndRightRedTexture;    
                break;
                case 0:
                LeftLed.guiTexture.texture = LeftANdRightGreenTexture;
                MidLed.guiTexture.texture = MidGreenTexture;
                RightLed.guiTexture.texture = LeftANdRightGreenTexture;


                break;
                case -2:
                hide();
                GameState.SetCurrentState(GameState.State.GAME_PlAY_STATE);
                break;
                case -1:
                    hide();
                countDown = 3;
                GameState.SetCurrentState(GameState.State.GAME_PlAY_STATE);

                    break;
        }

        // The decrement runs after every case, so the first clock call after PlayAnimation handles
        // step 3 and the fifth handles -1.
        --countDown;
    }

    public void hide()
    {
        countDown = 3;
        // Turning off the whole hierarchy hides all three lights along with this object.
        gameObject.SetActiveRecursively(false);
    }
}
