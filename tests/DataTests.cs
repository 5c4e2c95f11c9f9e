/*
 * Writes a two-question quiz out as XML and reads it back three ways, checking that every field
 * returns unchanged. The first way saves it with Loader.SaveData into the streaming assets folder
 * and reads it through a WWW file URL and Loader.LoadClassFromText, as the game loads its data.
 * The other two go through LoadSaveSerialiseXml's string helpers and its file helpers. Each test
 * deletes the file it wrote in a finally block, so a failed assertion leaves no file behind.
 */
using System.Collections.Generic;
using System.IO;
using NorsaNex.LoadSaveAndSerialise;
using UnityEngine;
using Xunit;

// Quizzes written as XML and read back: the Loader's save, and the XML helpers
public class DataTests
{
	static Quiz TwoQuestions()
	{
		Quiz quiz = new Quiz();
		quiz.Topic = "Saved Topic";
		quiz.Questions = new List<QuizItem>();
		quiz.Questions.Add(new QuizItem { Question = "First?", Answers = new List<string> { "a", "b", "c" }, Correct = 2 });
		// The newline inside an answer checks that line breaks survive the XML round trip.
		quiz.Questions.Add(new QuizItem { Question = "Second?", Answers = new List<string> { "one\ntwo", "three" }, Correct = 1 });
		return quiz;
	}

	static void AssertSame(Quiz quiz)
	{
		Assert.Equal("Saved Topic", quiz.Topic);
		Assert.Equal(new[] { "First?", "Second?" }, quiz.Questions.ConvertAll(q => q.Question));
		Assert.Equal(new[] { "a", "b", "c" }, quiz.Questions[0].Answers);
		Assert.Equal(new[] { "one\ntwo", "three" }, quiz.Questions[1].Answers);
		Assert.Equal(new[] { 2, 1 }, quiz.Questions.ConvertAll(q => q.Correct));
	}

	[Fact]
	public void QuizSavedByTheLoaderLoadsAsTheGameLoadsItsData()
	{
		string path = Path.Combine(Application.streamingAssetsPath, "Saved_Test.xml");
		try
		{
			Loader.SaveData(TwoQuestions(), "Saved_Test.xml");
			AssertSame(Loader.LoadClassFromText<Quiz>(new WWW("file:///" + path).text));
		}
		finally
		{
			File.Delete(path);
		}
	}

	[Fact]
	public void XmlHelpersGiveBackTheQuizThroughAStringAndAFile()
	{
		AssertSame(LoadSaveSerialiseXml.DeserializeFromString<Quiz>(LoadSaveSerialiseXml.SerializeToString(TwoQuestions())));
		// A new GUID in the name keeps this temporary file apart from any other run's.
		string path = Path.Combine(Path.GetTempPath(), "quiz-" + System.Guid.NewGuid() + ".xml");
		try
		{
			LoadSaveSerialiseXml.SaveFileViaPath(TwoQuestions(), path);
			AssertSame(LoadSaveSerialiseXml.LoadFileViaPath<Quiz>(path));
		}
		finally
		{
			File.Delete(path);
		}
	}
}
