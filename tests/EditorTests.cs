// The level editor: the course list, editing a course and its test play, through the
// player's commands from the main menu's Level Editor button.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets its own dataPath folder from GameTest. Courses are text files under
/// dataPath/Courses that the tests write, read back and compare line by line.
/// </summary>
public class EditorTests : GameTest
{
    /// <summary>
    /// Builds the course file path from the course name, e.g. Course("Course A") gives
    /// dataPath/Courses/Course A.txt.
    /// </summary>
    string Course(string name) => Path.Combine(dataPath, "Courses", name + ".txt");

    /// <summary>
    /// Writes a course file whose first line is the course name and whose later lines are one
    /// comma-separated line per part. The editing test compares the saved file to lines of this
    /// exact form.
    /// </summary>
    void Save(string name, params string[] parts)
    {
        Directory.CreateDirectory(Path.Combine(dataPath, "Courses"));
        File.WriteAllLines(Course(name), new[] { name }.Concat(parts));
    }

    /// <summary>
    /// Finds the one Part whose z is exactly z. Single throws when no part or more than one part
    /// sits there, so each lookup also checks that there is one part per slot.
    /// </summary>
    static GameObject Part(float z) => Object.FindObjectsOfType<Part>().Single(p => p.transform.position.z == z).gameObject;

    /// <summary>
    /// True when GameObject.Find returns an object of that name, which is how the tests tell shown
    /// objects from hidden ones.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Saving two courses before Start makes the list show both, numbered in order. "Long Course
    /// Name" is cut to its first eight characters plus "...".
    /// </summary>
    [Fact]
    public void CourseListListsPreviewsPlaysDeletesAndGoesBack()
    {
        Save("Course A", "0,0,0,0,0,0,0,1,1,1,-1", "1,0,0,4,0,0,0,1,1,1,-1");
        Save("Long Course Name", "0,0,0,0,0,0,0,1,1,1,-1", "2,0,0,4,0,0,0,1,1,1,-1", "1,0,0,8,0,0,0,1,1,1,-1");
        Start();
        Run("click Level Editor", "wait 0.2");

        string screen = Screen;
        Assert.Contains("scene LevelEditorMenu", screen);
        Assert.Contains("text CourseName: \"1. Course A\"", screen);
        Assert.Contains("text CourseName: \"2. Long Cou...\"", screen);
        Assert.DoesNotContain("CreateHintText", screen);
        // The first course is previewed: its parts without their Part script or obstacles.
        Assert.True(Active("PartStraight(Clone)") && Active("PartHole(Clone)"));
        // The preview builds part objects but no Part components, which is why Part(z) cannot be
        // used on the list screen.
        Assert.Empty(Object.FindObjectsOfType<Part>());
        Assert.False(Active("Bumper") || Active("Windmill"));

        Run("press 2. Long Cou...", "wait 0.1");
        // Three box colliders for the three part lines of the long course, so selecting a course
        // replaces the previous preview rather than adding to it.
        Assert.Equal(3, Object.FindObjectsOfType<BoxCollider>().Length);
        Assert.True(Active("PartNarrow(Clone)"));
        // Delete removes the file, the list entry and every preview collider at once.
        Run("press Delete", "wait 0.1");
        Assert.False(File.Exists(Course("Long Course Name")));
        Assert.DoesNotContain("2. Long", Screen);
        Assert.Empty(Object.FindObjectsOfType<BoxCollider>());

        Run("press 1. Course A", "press Play", "wait 0.1");
        // The trailing newline keeps this from matching "scene LevelEditorMenu".
        Assert.Contains("scene LevelEditor\n", Screen);
        Assert.Contains("text LevelName: \"Course A\"", Screen);
        Assert.Equal("PartHole(Clone)", Part(4).name);

        // The first Back returns to the course list with the course still listed, and the second
        // Back returns to the main menu.
        Run("press Back", "wait 0.1");
        Assert.Contains("text CourseName: \"1. Course A\"", Screen);
        Run("press Back", "wait 0.1");
        Assert.Contains("scene MainMenu", Screen);
    }

    [Fact]
    public void CourseThatDoesNotParseLogsThePreviewError()
    {
        // The second field is "zero" instead of a number. The preview fails and logs an error, but
        // the course is still listed with a Play button.
        Save("Broken", "0,zero,0,0,0,0,0,1,1,1,-1");
        Start();
        Run("click Level Editor", "wait 0.1");
        Assert.True(Printed("Error previewing Level"));
        Assert.Contains("text CourseName: \"1. Broken\"", Screen);
        Assert.Contains("button Play", Screen);
    }

    [Fact]
    public void EditingReplacesThePartSetsAnObstacleAndSavesTheCourse()
    {
        Start();
        Run("click Level Editor", "wait 0.1");
        // With no saved courses the list shows the hint text. NewCourse then makes "Course 1" with
        // straight, straight and hole parts at z 0, 4 and 8.
        Assert.Contains("CreateHintText", Screen);
        Run("press NewCourse", "wait 0.1");
        Assert.Contains("text LevelName: \"Course 1\"", Screen);
        Assert.Equal(new[] { "PartStraight(Clone)", "PartStraight(Clone)", "PartHole(Clone)" },
            new[] { 0f, 4f, 8f }.Select(z => Part(z).name));

        // A tap on the second part selects it; the first stays as it was.
        Run("touch 640 360 0.1", "press PartHole");
        Assert.Equal(new[] { "PartStraight(Clone)", "PartHole(Clone)" }, new[] { 0f, 4f }.Select(z => Part(z).name));

        // Back to the first part; a tap on empty space keeps it selected.
        Run("touch 640 200 0.1", "press PartNarrow", "touch 100 700 0.1", "press ObstacleWindmill", "wait 0.1");
        // The chosen obstacle is a child of the part, and only one obstacle child is active at a
        // time, since choosing Bumper turns Windmill off.
        GameObject part = Part(0);
        Assert.Equal("PartNarrow(Clone)", part.name);
        Assert.True(part.transform.Find("Windmill").gameObject.activeSelf);
        Run("press ObstacleBumper");
        Assert.True(part.transform.Find("Bumper").gameObject.activeSelf);
        Assert.False(part.transform.Find("Windmill").gameObject.activeSelf);

        // Windmill is chosen again before Save, so the saved first line ends in a different last
        // field than the other parts.
        Run("press ObstacleWindmill", "press Save", "press Back", "wait 0.1");
        // The saved file is the name line followed by one line per part in z order, with the
        // narrow part and its obstacle first.
        Assert.Equal(new[] { "Course 1", "2,0,0,0,0,0,0,1,1,1,1", "1,0,0,4,0,0,0,1,1,1,-1", "1,0,0,8,0,0,0,1,1,1,-1" },
            File.ReadAllLines(Course("Course 1")));
        // Back leaves the editor for the course list, whose preview shows no obstacles.
        Assert.False(Active("Windmill"));
        Assert.Contains("text CourseName: \"1. Course 1\"", Screen);

        // Play from the list reloads the saved file, so the narrow part and its Windmill come
        // back.
        Run("press Play", "wait 0.1");
        Assert.Equal("PartNarrow(Clone)", Part(0).name);
        Assert.True(Part(0).transform.Find("Windmill").gameObject.activeSelf);
        // A second new course is numbered 2 because "Course 1" already exists.
        Run("press Back", "press NewCourse", "wait 0.1");
        Assert.Contains("text LevelName: \"Course 2\"", Screen);
    }

    /// <summary>A tap on the shoot area with the given power, then the ball's roll.</summary>
    void Shot(int power) => Run("slide Power " + power, "touch 1000 360 0.1", "wait 5");

    [Fact]
    public void TestPlayPutsTheBallAtTheStartAndTheHoleShowsFinished()
    {
        Start();
        Run("click Level Editor", "press NewCourse", "wait 0.1", "press Play", "wait 0.1");
        Vector3 ball = GameObject.Find("ball(Clone)").transform.position;
        // The ball starts 1.5 units before the first part at z 0, on its centre line.
        Assert.True(Mathf.Abs(ball.z + 1.5f) < 0.01f && Mathf.Abs(ball.x) < 0.01f);
        string screen = Screen;
        Assert.Contains("text Shots: \"Shots: 999\"", screen);
        Assert.DoesNotContain("button Save", screen);

        Shot(15);
        screen = Screen;
        Assert.Contains("text Finished: \"Finished in 1 Shot\"", screen);
        Assert.DoesNotContain("slider Power", screen);
        // Holing the ball in one stores the best result for the course under "CustomCourse 1".
        // Test play then hides the power slider, and it hid the Save button.
        Assert.Equal(1, PlayerPrefs.GetInt("CustomCourse 1"));

        // Edit ends the test play: the ball is removed, editing returns and the finish text goes
        // away.
        Run("press Edit", "wait 0.1");
        Assert.False(Active("ball(Clone)"));
        Assert.Contains("button Save", Screen);
        Assert.DoesNotContain("Finished", Screen);
    }

    /// <summary>
    /// In the second test play, a shot of 6 does not reach the hole, so the counter drops from 999
    /// to 998. A shot of 12 then finishes in 2, and the stored best stays 1.
    /// </summary>
    [Fact]
    public void WorseFinishKeepsTheCoursesBest()
    {
        Start();
        Run("click Level Editor", "press NewCourse", "wait 0.1", "press Play");
        Shot(15);
        Run("press Edit", "press Play");
        Shot(6);
        Assert.Contains("text Shots: \"Shots: 998\"", Screen);
        Shot(12);
        Assert.Contains("text Finished: \"Finished in 2 Shots\"", Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("CustomCourse 1"));
    }

    [Fact]
    public void RunningOutOfShotsReturnsToEditing()
    {
        Start();
        Run("click Level Editor", "press NewCourse", "wait 0.1");
        // The shot limit is set on the Game object after the course loads and before Play starts
        // the test play. With one shot that misses, the play ends back in editing with no finish
        // text.
        Find<ShotControl>("Game").maxShots = 1;
        Run("press Play");
        Shot(3);
        Assert.False(Active("ball(Clone)"));
        string screen = Screen;
        Assert.Contains("button Save", screen);
        Assert.DoesNotContain("slider Power", screen);
        Assert.DoesNotContain("Finished", screen);
    }
}
