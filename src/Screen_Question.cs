/*
 * Draws a quiz question and three answer buttons from QuestionManager.Instance.PresentedQuestion.
 * The screen is titled with the quiz topic, or with the localized default title when that topic is
 * empty. Question and answer font sizes shrink in steps as the text gets longer so it fits its
 * frame. Pressing an answer passes its index and text to QuestionManager.ParseSelectedAnswer,
 * which decides what happens next. Callbacks run only while data is loaded and this is the current
 * screen.
 */
using UnityEngine;

public class Screen_Question : GenericScreen
{
	public Texture PauseButton;
	public GUIStyle QuizTextStyle;

	public int PauseButtonWidth = 54;
	public int PauseButtonHeight = 54;

	public Texture QuestionFrame;
	public Texture AnswerFrame;

	public GUIStyle AnswerButton;
    public GUIStyle QuestionText;

    protected override void Awake()
	{
		base.Awake ();
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start ();	
		
		ThisScreen = GameManager.Screens.Question;
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		base.Update ();
	}

	protected override void OnCustomInput ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		base.OnCustomInput ();
	}

	protected override void OnGUI ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		base.OnGUI ();

	}

	protected override void OnCustomGUI ()
	{
		if (!DataLoaded || GenericScreen.CurrentScreen != ThisScreen)
			return;

		Screen_Question_Data  d = Loader.ScreenDataText.QuestionData;

		base.OnCustomGUI ();
		
		// SCREEN TITLE
		string title = QuestionManager.Instance.QuizTopic == string.Empty ? d.Title : QuestionManager.Instance.QuizTopic;
		GUI.Label (new Rect (20f, 20f, 200f, 20f), title, QuizTextStyle);

		// QUESTION AND ANSWERS
		DrawQuestions ();
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();
	}

	void DrawQuestions()
	{
		// The question is drawn only when a QuestionFrame texture is assigned, because the frame's
		// width and height size the label's box.
		if (QuestionFrame != null) 
		{
		    string text = QuestionManager.Instance.PresentedQuestion.Question;

		    // A copy of QuestionText is changed, so the shared style keeps its font size. Branches
		    // are checked longest first: an 80-character question fails >130 and matches >70,
		    // giving size 30, while 24 characters or fewer gives 70.
		    GUIStyle qstyle = new GUIStyle(QuestionText);
		    if (text.Length > 130)
		    {
		        qstyle.fontSize = 25;
		    }
		    else if (text.Length > 70)
		    {
		        qstyle.fontSize = 30;
		    }
		    else if (text.Length > 57)
		    {
		        qstyle.fontSize = 40;
		    }
		    else if (text.Length > 24)
		    {
		        qstyle.fontSize = 45;
		    }
		    else
		    {
		        qstyle.fontSize = 70;
		    }

		    float x = (Loader.DesignWidth - QuestionFrame.width) / 2f;

			GUIContent content = new GUIContent(text, "Question");
			GUI.Label (new Rect (x, 140, QuestionFrame.width, QuestionFrame.height), content, qstyle);
		}

		if (AnswerFrame != null) 
		{
			float x = (Loader.DesignWidth - AnswerFrame.width) / 2f;

			// Reads indexes 0 to 2, so PresentedQuestion.Answers needs at least three entries. The
			// buttons sit 130 units apart starting at y 370.
			string text1 = QuestionManager.Instance.PresentedQuestion.Answers[0];
			GUIContent content1 = new GUIContent(text1, "Answer 1");
			if (GUI.Button (new Rect (x, 370, AnswerFrame.width, AnswerFrame.height), content1, GetScaledAnswerStyle(content1))) 
			{
				QuestionManager.Instance.ParseSelectedAnswer(0, text1);
			}

			string text2 = QuestionManager.Instance.PresentedQuestion.Answers[1];
			GUIContent content2 = new GUIContent(text2, "Answer 2");
			if (GUI.Button (new Rect (x, 500, AnswerFrame.width, AnswerFrame.height), content2, GetScaledAnswerStyle(content2))) 
			{
				QuestionManager.Instance.ParseSelectedAnswer(1, text2);
			}

			string text3 = QuestionManager.Instance.PresentedQuestion.Answers[2];
			GUIContent content3 = new GUIContent(text3, "Answer 3");
			if (GUI.Button (new Rect (x, 630, AnswerFrame.width, AnswerFrame.height), content3, GetScaledAnswerStyle(content3))) 
			{
				QuestionManager.Instance.ParseSelectedAnswer(2, text3);
			}
		}		
	}

	GUIStyle GetScaledAnswerStyle(GUIContent answer)
	{
		// Uses the same longest-first ladder for answers, on a copy of AnswerButton. A
		// 45-character answer is over 40 but not over 48, so it gets 30; 30 characters or fewer
		// gets 45.
		GUIStyle style = new GUIStyle(AnswerButton);
		if (answer.text.Length > 130)
		{
			style.fontSize = 20;
		}
        else if (answer.text.Length > 90)
        {
            style.fontSize = 25;
        }
        else if (answer.text.Length > 48)
        {
            style.fontSize = 27;
        }
        else if (answer.text.Length > 40)
		{
			style.fontSize = 30;
		}
		else if (answer.text.Length > 37)
		{
			style.fontSize = 35;
		}
		else if (answer.text.Length > 30)
		{
			style.fontSize = 40;
		}
		else
		{
			style.fontSize = 45;
		}

		return style;
	}

	protected override void GameManager_ScreenUpdateEvent (GameManager.Screens screen)
	{
		base.GameManager_ScreenUpdateEvent (screen);


	}
}

public class Screen_Question_Data
{
	public string Title = "Question Screen";
	public string ClickCont = "Click Box to Continue...";
}
