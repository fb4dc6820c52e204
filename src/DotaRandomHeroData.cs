/*
 * Inspector-tunable generator for random heroes: it picks up to MaxHeroNum ids from an owned list
 * and builds HeroDynamicData whose level, grade, star and skill levels fit a step budget.
 * GetRandomHeroDate spends the budget on level first, then on a grade capped by
 * GetMaxGradeByLevel, then on star, and GetSkillNumByGrade decides how many skills receive levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotaRandomHeroData : MonoBehaviour {

    public int SKILL_MAX_LEVEL_0 = 80;
    public int SKILL_MAX_LEVEL_1 = 80;
    public int SKILL_MAX_LEVEL_2 = 60;
    public int SKILL_MAX_LEVEL_3 = 40;
    public int GRADE_0 = 1;
    public int GRADE_1 = 3;
    public int GRADE_2 = 6;
    public int GRADE_3 = 10;

    public int MaxLevel = 80;
    public int MaxGrade = 10;
    public int MaxStar = 5;
    public int MaxHeroNum = 5;
    public int gradeCoefficient = 1;
    public int starCoefficient = 1;
    public int levelCoefficient = 1;


   //获取随机英雄ID
   public List<int>  GetRandomHeroIdList(List<int> ownHeroId)
    {
        // Lists of at most MaxHeroNum entries are returned as the same instance; longer lists are
        // sampled without replacement from a copy.
        int totalCount = ownHeroId.Count;
        if (ownHeroId.Count <= MaxHeroNum)
        {
            return ownHeroId;
        }else
        {

            List<int> copyIDList = new List<int>();
            copyIDList.AddRange(ownHeroId);

            List<int> resultList = new List<int>();
            int randomId;
            int index = 0;
            int randomResult = 0;
            while (index<MaxHeroNum)
            {
               randomResult = UnityEngine.Random.Range(0, totalCount);
                randomId = copyIDList[randomResult];
                copyIDList.RemoveAt(randomResult);
                resultList.Add(randomId);

                index++;
                totalCount--;
                if (totalCount == 0)
                {
                    break;
                }
            }

            return resultList;
        }
    }

    public int GetMaxGradeByLevel(int level)
    {
      // Above MaxLevel the result is 1. Levels 1 and 2 return themselves, other levels up to 10
      // return 3, and above 10 the result is level/10 + 2, e.g. 25 gives 4 and 80 gives 10.
      if(level<=MaxLevel)
        {
            if(level>10)
            {
                return (level/10 + 2);
            }
            else if(level == 1) return 1;
            else if (level == 2) return 2;
            else return 3;
            
        }
        return 1;
    }

    public int GetSkillNumByGrade(int gradeLevel)
    {
        // Thresholds come from the GRADE fields: with the defaults, grade 10 and up has 4 skills,
        // 6 and up 3, 3 and up 2, and anything lower 1.
        if(gradeLevel>=GRADE_3)
        {
            return 4;
        }else if (gradeLevel >= GRADE_2)
        {
            return 3;
        }else if (gradeLevel >= GRADE_1)
        {
            return 2;
        }else
        {
            return 1;
        }
    }


    public HeroDynamicData GetRandomHeroDate(int step)
    {
        HeroDynamicData randomData = new HeroDynamicData();

        int level = UnityEngine.Random.Range(1, MaxLevel+1);//等级最大80

        int grade = 1;
        int star = 1;

        // A level costing more than step is cut to step / levelCoefficient (at least 1), and grade
        // and star stay 1. For example, level 75 with step 50 and coefficient 1 gives level 50.
        if(level*levelCoefficient>step)
        {
            if (levelCoefficient>step)
            {
                level = 1;
                
            }else
            {
                level =(int)(step / levelCoefficient);
            }
        }else
        {

            //计算1.剩余step 分配到grade和star中

            int maxGrade = GetMaxGradeByLevel(level);
            grade = UnityEngine.Random.Range(1, maxGrade+1);//每10级开放一级
            int  remainStep = step -level* levelCoefficient;

            // With default coefficients, step 50 and level 30, grade is drawn from 1..5; a grade
            // of 4 leaves 16, so any drawn star up to 5 is kept.
            remainStep -= grade * gradeCoefficient;
            if (remainStep>0)
            {
                star = UnityEngine.Random.Range(1, MaxStar+1);
                if(remainStep < star*starCoefficient)
                {
                    //减到0
                    star = (int)(remainStep / starCoefficient);
                    if (star == 0) star =1;
                }
 
            }else
            {
                //计算2.剩余step 分配到grade中 星不够
                grade = (int)((step - level*levelCoefficient) / gradeCoefficient);
                if (grade == 0) grade = 1;
            }
        }
        //等级 阶 星 肯定都 >0

        int skillNum = GetSkillNumByGrade(grade);

        //重置技能等级
        for(int i =0;i< randomData.skillLvs.Length; i++)
        {
            randomData.skillLvs[i] = 0;
        }

        for(int i =0;i< skillNum;i++)
        {
            // The caps for skills 2 and 3 drop by the gap between their max levels and skill 0's:
            // with the defaults and level 50, skill 2 draws from 1..30 and skill 3 from 1..10.
            switch(i)
            {
                case 1:
                    randomData.skillLvs[i] = UnityEngine.Random.Range(1, level+1);
                    break;
                case 2:
                    randomData.skillLvs[i] = UnityEngine.Random.Range(1, level + 1- (SKILL_MAX_LEVEL_0- SKILL_MAX_LEVEL_2));
                    break;
                case 3:
                    randomData.skillLvs[i] = UnityEngine.Random.Range(1, level + 1 - (SKILL_MAX_LEVEL_0 - SKILL_MAX_LEVEL_3));
                    break;
                default:
                    randomData.skillLvs[i] = UnityEngine.Random.Range(1, level + 1);
                    break;
            }

        }
       

        randomData.level = level;
        randomData.grade = grade;
        randomData.star = star;
        return randomData;
    }
}
