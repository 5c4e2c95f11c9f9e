using UnityEngine;
using System.Collections.Generic;

//This class handles the quizzes that are presented to the user
public class QuestionManager : MonoBehaviour 
{
	public static QuestionManager Instance;
	
	public string QuizTopic;
	public string ClickCont;
	public int WorkingQuestionCount;
	public int CurrentQuestion;
	public int PresentedQuestionId;
	public QuizItem PresentedQuestion;
	public QuizItem PreviousQuestion;
	public List<Quiz> Quizzes;
	/// <summary>
	/// Set again by ResetQuiz, so quizzes are built once per reset after the data loads.
	/// </summary>
	private bool buildQuizzes = true;
	
	//Key = Level, Value = Score
	private Dictionary<int, int> ScoreDictionary = new Dictionary<int, int>();
	
	//Key = Question index, Value = The question from the quiz
	public Dictionary<int, QuizItem> QuizDictionary = new Dictionary<int, QuizItem>();

	//This sets the current instance of the singleton
	void Awake()
	{
		Instance = this;
	}
	
	//Calls an initial reset
	void Start () 
	{
		ResetQuiz();
	}
	
	//Resets the quizzes
	public void ResetQuiz()
	{
		buildQuizzes = true;
		QuizDictionary = new Dictionary<int, QuizItem>();
		ScoreDictionary = new Dictionary<int, int>();
	}
	
	//If the project data is loaded, create the new quizzes
	void Update () 
	{
		// Waits for Loader data; until then Quizzes is null and BuildNewQuiz cannot run.
		if(Loader.DataLoaded && buildQuizzes)
		{
			print("Building new quiz");
			buildQuizzes = false;
			Quizzes = new List<Quiz>();
			Quizzes.Add(Loader.Quiz1);
			Quizzes.Add(Loader.Quiz2);
			Quizzes.Add(Loader.Quiz3);
			BuildNewQuiz(0);
		}
	}
	
	//Initializes a new quiz
	public void BuildNewQuiz(int level)
	{
		// level is a zero-based index into Quizzes, which holds three entries, so only 0 to 2 are
		// valid.
		QuizTopic = Quizzes[level].Topic;
		ClickCont = Quizzes[level].ClickCont;
		// Set rather than added, so a level built before since the last ResetQuiz starts again at 0.
		ScoreDictionary[level] = 0;
		WorkingQuestionCount = Quizzes[level].Questions.Count;
		QuizDictionary = new Dictionary<int, QuizItem>();
		List<QuizItem> tempQuizItemList = new List<QuizItem>();
		foreach(QuizItem item in Quizzes[level].Questions)
		{
			tempQuizItemList.Add(item);
		}
		// Draws without replacement, so keys 0 to n-1 hold every question once in random order.
		for(int i = 0; i < WorkingQuestionCount; i++)
		{
			int index = Random.Range(0, tempQuizItemList.Count);
			QuizDictionary.Add(i, tempQuizItemList[index]);
			tempQuizItemList.RemoveAt(index);
		}
		CurrentQuestion = 0;
		PresentedQuestionId = CurrentQuestion;
		
		print("New Quiz Built");
		PresentedQuestion = UpdateQuestion();
		
		print("Initial Question: " + PresentedQuestion.Question);
	}
	
	//Parses a new quiz item
	public QuizItem UpdateQuestion()
	{
		// Works on a copy so shuffling answers leaves the loaded quiz data untouched.
		PresentedQuestion = new QuizItem();
		PresentedQuestion.Question = QuizDictionary[CurrentQuestion].Question;
		PresentedQuestion.Information = QuizDictionary[CurrentQuestion].Information;
		PresentedQuestion.Answers = new List<string>();
		for(int i = 0; i < QuizDictionary[CurrentQuestion].Answers.Count; i++)
		{
			PresentedQuestion.Answers.Add(QuizDictionary[CurrentQuestion].Answers[i]);
		}
		PresentedQuestion.Correct = QuizDictionary[CurrentQuestion].Correct;
		// The correct answer is kept by text so its new index can be found after shuffling.
		string correctAnswer = PresentedQuestion.Answers[PresentedQuestion.Correct];
		for(int i = 0; i < PresentedQuestion.Answers.Count; i++)
		{
			string temporaryValue = PresentedQuestion.Answers[i];
			// Fisher-Yates: each slot swaps with a random slot at or after it, giving every order
			// equal chance.
			int randomIndex = Random.Range(i, PresentedQuestion.Answers.Count);
			PresentedQuestion.Answers[i] = PresentedQuestion.Answers[randomIndex];
			PresentedQuestion.Answers[randomIndex] = temporaryValue;
		}
		// IndexOf returns the first match, so identical answer texts resolve to the earliest one.
		PresentedQuestion.Correct = PresentedQuestion.Answers.IndexOf(correctAnswer);
		return PresentedQuestion;
	}
	
	///Parses the section answer, gives rewards, updates UI and plays audio
	public void ParseSelectedAnswer(int answerID, string answer)
	{
		// The answer is matched by its text in the shuffled list.
		if(PresentedQuestion.Correct == PresentedQuestion.Answers.IndexOf(answer))
		{
			AudioManager.Instance.SetEffectsAudioSource("CorrectAnswer");
			Player.Multiplier++;
			Player.lastAnswerCorrect = true;
			Player.Health += 50;
			// Health 90 + 50 = 140 is above 130, so a life is returned if below the maximum; 80 +
			// 50 = 130 is not. Both are capped at 100.
			if(Player.Health > 100)
			{
				if(Player.Health > 130)
				{
					if(Player.Lives < GameManager.Instance.LivesCount)
					{
						Player.Lives++;
					}
				}
				Player.Health = 100;
			}
		}
		else
		{
			AudioManager.Instance.SetEffectsAudioSource("WrongAnswer");
			Player.lastAnswerCorrect = false;
			Player.Health = 0;
		}
		if(GameManager.Instance.CurrentScreen == GameManager.Screens.Question)
		{
			GameManager.Instance.CurrentScreen = GameManager.Screens.Feedback;
		}
		// Wraps to the first question, so questions repeat after the whole list is used.
		CurrentQuestion++;
		if(CurrentQuestion >= QuizDictionary.Values.Count)
		{
			CurrentQuestion = 0;
		}
		PreviousQuestion = PresentedQuestion;
		PresentedQuestion = UpdateQuestion();
		
		AudioManager.Instance.SetMusicAudioSource("Background2");
	}
}
