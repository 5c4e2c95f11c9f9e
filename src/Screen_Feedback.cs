/*
 * Shows feedback after a question. It draws the previous question's information text, a tick or a
 * cross for the last answer, the quiz title and a continue prompt. It draws only once data is
 * loaded and Feedback is the current screen. Clicking the text panel or the tick or cross returns
 * to GamePlay, first destroying the player's ship if health is zero or below.
 */
using UnityEngine;

public class Screen_Feedback: GenericScreen 
{
	public Texture PauseButton =null;
	public int PauseButtonWidth=54;
	public int PauseButtonHeight=54;
	public float LifeTextureWidth=64;
	public float LifeTextureIndent=145;

	public GUIStyle LivesTextStyle;
	public GUIStyle QuizTextStyle;


	public Texture QuestionFrame;
	public Texture AnswerFrame;
	public GUIStyle AnswerButton;
	public GUIStyle FeedbackText;
	
	public Texture2D correctTick = null;
	public Texture2D wrongCross  = null;
	
	

	protected override void Awake ()
	{
		base.Awake ();
	}

	protected override void Start ()
	{	
		base.Start ();
		ThisScreen=GameManager.Screens.Feedback;
		
	}

	protected override void Update ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.Update ();
	}
	
	protected override void OnCustomInput ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.OnCustomInput ();
	}

	protected override void OnGUI ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		base.OnGUI ();
	}
    #region GUI

	protected override void OnCustomGUI ()
	{
		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;
		
		base.OnCustomGUI ();

		if (!DataLoaded||CurrentScreen!=ThisScreen)
		return;

		Screen_Question_Data data=Loader.ScreenDataText.QuestionData;
		
		base.OnCustomGUI ();

		// An empty topic from QuestionManager falls back to the loaded title text; the continue
		// prompt below uses the same rule.
		string title = (QuestionManager.Instance.QuizTopic==string.Empty)?data.Title:QuestionManager.Instance.QuizTopic;
		GUI.Label(new Rect(20, 20, 200, 20), title, QuizTextStyle);

		string clickCont = (QuestionManager.Instance.ClickCont==string.Empty)?data.ClickCont:QuestionManager.Instance.ClickCont;
		GUI.Label(new Rect(100, 650, 200, 20), clickCont, QuizTextStyle);
		
		DrawQuestions();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

    void DrawQuestions()
    {
        if (QuestionFrame != null)
        {

            string label = QuestionManager.Instance.PreviousQuestion.Information;
            GUIStyle QuestionStyle = new GUIStyle(FeedbackText);
            // Longer text gets a smaller font: a 100-character label is over 70 but not over 130,
            // so it gets 50. Labels of 24 or fewer and of 25 to 57 both get 70.
            if (label.Length > 130)
            {
                QuestionStyle.fontSize = 40;
            }
            else if (label.Length > 70)
            {
                QuestionStyle.fontSize = 50;
            }
            else if (label.Length > 57)
            {
                QuestionStyle.fontSize = 60;
            }
            else if (label.Length > 24)
            {
                QuestionStyle.fontSize = 70;
            }
            else
            {
                QuestionStyle.fontSize = 70;
            }

            // Centres the frame: a design width of 1280 and a frame 800 wide give an offset of
            // 240.
            float xoffset = (Loader.DesignWidth - QuestionFrame.width) / 2f;
            GUIContent QuestionButtonContent = new GUIContent(label, "Question");
            // The button is three frame heights tall.
            if (GUI.Button(new Rect(xoffset, 140, QuestionFrame.width, QuestionFrame.height * 3), QuestionButtonContent, QuestionStyle))
            {
                if (Player.Health <= 0)
                {
                    Player.Instance.DestroyShip();
                }

                GameManager.Instance.CurrentScreen = GameManager.Screens.GamePlay;
            }

            if (Player.lastAnswerCorrect)
            {

                // Loaded on every GUI call, replacing any texture assigned in the inspector.
                correctTick = (Texture2D)Resources.Load("YesBut");

                if (GUI.Button(new Rect(580, 100, 128, 128), new GUIContent(correctTick)))
                {
                    if (Player.Health <= 0)
                    {
                        Player.Instance.DestroyShip();
                    }
                    GameManager.Instance.CurrentScreen = GameManager.Screens.GamePlay;
                }

            }
            else
            {

                wrongCross = (Texture2D)Resources.Load("NoBut");

                if (GUI.Button(new Rect(580, 100, 128, 128), new GUIContent(wrongCross)))
                {
                    if (Player.Health <= 0)
                    {
                        Player.Instance.DestroyShip();
                    }
                    GameManager.Instance.CurrentScreen = GameManager.Screens.GamePlay;
                }

            }
        }
    }
#endregion GUI

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);
	}
}
