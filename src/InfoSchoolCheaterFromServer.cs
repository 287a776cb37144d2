/*
 * Plain data holder with no behaviour: an index, string and int lists, teacher position and
 * direction values, and two player records.
 */
using System.Collections.Generic;

public class InfoSchoolCheaterFromServer
{
    public int gameIndex;
    public List<string> questionResult;
    public List<int> teacherMove;
    public int teacherPos;
    public int teacherDerection;
    public PlayerInfoSchoolCheaterFromServer MyInfo;
    public PlayerInfoSchoolCheaterFromServer OpponentInfo;
}
