/*
 * Turns on-screen button events and keyboard keys into one shared set of six direction and fire
 * flags, which GetInput hands out by reference so readers see the current state. Button listening
 * starts only after the asset loader reports an interface loaded, and stops when the component is
 * disabled. Pressing sets a flag and releasing clears it. Held keys set flags each frame only
 * while listening, but key releases clear them at any time.
 */
using UnityEngine;

public class PlayerInputController : MonoBehaviour {

    private bool playerInputViewIsActive;

    private UserInput input = new UserInput();
    private IInput inputManager;
    private ILoader assetsLoader;

    void Start() {
        inputManager = GameManager.Instance.GetInputManager();
        assetsLoader = GameManager.Instance.GetAssetLoader();
        // AllWasLoaded unsubscribes itself, so only the first loaded interface enables the
        // buttons.
        assetsLoader.onInterfaceWasLoaded += AllWasLoaded;
    }

    private void AllWasLoaded(ScreenNames screen) {
        assetsLoader.onInterfaceWasLoaded -= AllWasLoaded;
        EnableInterface();
    }

    void OnDisable () {
        // Unsubscribing here keeps the input manager from calling into a disabled controller.
        DisableInterface();
    }

    #region Buttons

    public void EnableInterface() {
        // This is the flag Update checks before reading held keys.
        playerInputViewIsActive = true;

        inputManager.onButtonPressed += PerformButtonPressedActions;
        inputManager.onButtonUp += PerformButtonUpActions;
    }
    
    public void DisableInterface() {
        playerInputViewIsActive = false;
        inputManager.onButtonPressed -= PerformButtonPressedActions;
        inputManager.onButtonUp -= PerformButtonUpActions;
    }


    private void PerformButtonPressedActions(GameObject button) {
        // Buttons are matched by GameObject name against the AllButtons enum names; a button
        // matching none is ignored.
        if (button.name == AllButtons.UpButton_InGameInterface.ToString())
            ButtonPressedActions(Keys.up);

        if (button.name == AllButtons.DownButton_InGameInterface.ToString())
            ButtonPressedActions(Keys.down);

        if (button.name == AllButtons.LeftButton_InGameInterface.ToString())
            ButtonPressedActions(Keys.left);

        if (button.name == AllButtons.RightButton_InGameInterface.ToString())
            ButtonPressedActions(Keys.right);

        if (button.name == AllButtons.FireButton_InGameInterface.ToString())
            ButtonPressedActions(Keys.fire);

        if (button.name == AllButtons.SecondFireButton_InGameInterface.ToString())
            ButtonPressedActions(Keys.secondFire);
    }

    private void PerformButtonUpActions(GameObject button) {
        // Mirrors the pressed handler, so each button's release clears the same flag its press
        // set.
        if (button.name == AllButtons.UpButton_InGameInterface.ToString())
            ButtonReleasedActions(Keys.up);
        
        if (button.name == AllButtons.DownButton_InGameInterface.ToString())
            ButtonReleasedActions(Keys.down);
        
        if (button.name == AllButtons.LeftButton_InGameInterface.ToString())
            ButtonReleasedActions(Keys.left);
        
        if (button.name == AllButtons.RightButton_InGameInterface.ToString())
            ButtonReleasedActions(Keys.right);
        
        if (button.name == AllButtons.FireButton_InGameInterface.ToString())
            ButtonReleasedActions(Keys.fire);
        
        if (button.name == AllButtons.SecondFireButton_InGameInterface.ToString())
            ButtonReleasedActions(Keys.secondFire);
    }

    private void ButtonReleasedActions(Keys key) {
        switch (key) {
        case Keys.up:
            input.up = false;
            break;
        case Keys.down:
            input.down = false;
            break;
        case Keys.left:
            input.left = false;
            break;
        case Keys.right:
            input.right = false;
            break;
        case Keys.fire:
            input.fire = false;
            break;
        case Keys.secondFire:
            input.secondFire = false;
            break;
        }
    }
    
    private void ButtonPressedActions(Keys key) {
        switch (key) {
        case Keys.up:
            input.up = true;
            break;
        case Keys.down:
            input.down = true;
            break;
        case Keys.left:
            input.left = true;
            break;
        case Keys.right:
            input.right = true;
            break;
        case Keys.fire:
            input.fire = true;
            break;
        case Keys.secondFire:
            input.secondFire = true;
            break;
        }
    }

    #endregion Buttons
    
    public UserInput GetInput() {
        // Returns the same instance each time, so a caller that stores it sees later presses
        // without calling again.
        return input;
    }

    // Update is called once per frame
    void Update() {
        // Held keys set their flags again every frame while listening; Space is fire and LeftAlt
        // is second fire.
        if (playerInputViewIsActive) {
            if (Input.GetKey(KeyCode.UpArrow))
                ButtonPressedActions(Keys.up);
            
            if (Input.GetKey(KeyCode.DownArrow))
                ButtonPressedActions(Keys.down);
            
            if (Input.GetKey(KeyCode.LeftArrow))
                ButtonPressedActions(Keys.left);
            
            if (Input.GetKey(KeyCode.RightArrow))
                ButtonPressedActions(Keys.right);
            
            if (Input.GetKey(KeyCode.Space))
                ButtonPressedActions(Keys.fire);
            
            if (Input.GetKey(KeyCode.LeftAlt))
                ButtonPressedActions(Keys.secondFire);
        }
        // Release checks sit outside the listening check, so a key let go after the interface is
        // disabled still clears its flag.
        if(Input.GetKeyUp(KeyCode.UpArrow))
            ButtonReleasedActions(Keys.up);

        if(Input.GetKeyUp(KeyCode.DownArrow))
            ButtonReleasedActions(Keys.down);

        if (Input.GetKeyUp(KeyCode.LeftArrow))
            ButtonReleasedActions(Keys.left);

        if (Input.GetKeyUp(KeyCode.RightArrow))
            ButtonReleasedActions(Keys.right);

        if (Input.GetKeyUp(KeyCode.Space))
            ButtonReleasedActions(Keys.fire);

        if (Input.GetKeyUp(KeyCode.LeftAlt))
            ButtonReleasedActions(Keys.secondFire);
    }
}
