/// <summary>
/// Static record of the selected level icon and the displayed level number, set by updateLevelData
/// from a raw level number. The numbers 0 to 4 and 1000 to 1004 map alike. 0 picks House or Garden
/// from _level, with number 1. 1 selects House with number 2. 2, 3 and 4 select Garden with numbers
/// 2, 3 and 4. Each matched case clears both Floor icons. _levelPart is not read, and other numbers
/// leave every field unchanged.
/// </summary>
static public class UnlockLevelHelper_DOG
{
	// HOUSE, floor1
	static public bool levelIconGarden;
	static public bool levelIconFloor1;
	static public bool levelIconFloor2;
	static public bool levelIconHouse = true;
	static public int levelNumber;


	static public void updateLevelData(PrefsKeys.LevelType _level, int _levelNumber, int _levelPart) {

		


			if(_levelNumber == 0 || _levelNumber == 1000) {
				if (_level == PrefsKeys.LevelType.House) {
					levelIconHouse = true; levelIconGarden = false; levelIconFloor1 = false; levelIconFloor2 = false;
					levelNumber = 1;

				} if (_level == PrefsKeys.LevelType.Garden) {
					levelIconHouse = false; levelIconGarden = true; levelIconFloor1 = false; levelIconFloor2 = false;
					levelNumber = 1;
				}
			} else if (_levelNumber == 1 || _levelNumber == 1001) {
				levelIconHouse = true; levelIconGarden = false; levelIconFloor1 = false; levelIconFloor2 = false;
				levelNumber = 2;
			} else if (_levelNumber == 2 || _levelNumber == 1002) {
				levelIconHouse = false; levelIconGarden = true; levelIconFloor1 = false; levelIconFloor2 = false;
				levelNumber = 2;
			} else if (_levelNumber == 3 || _levelNumber == 1003) {
				levelIconHouse = false; levelIconGarden = true; levelIconFloor1 = false; levelIconFloor2 = false;
				levelNumber = 3;
			} else if (_levelNumber == 4 || _levelNumber == 1004) {
				levelIconHouse = false; levelIconGarden = true; levelIconFloor1 = false; levelIconFloor2 = false;
				levelNumber = 4;
			}
	}
}
