/*
 * Builds a stage's title and description for the developer GUI from a StageAsset. Setup copies
 * Name and Area and then fills both texts. Both texts are coloured by map type (red for boss,
 * yellow for event, green for camp) and pass through the style-to-colour conversion.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Stage;

namespace ObmeRix.Develop
{
    public class GUIStageContent
    {
        public StageNames Name;         // 스테이지 이름
        public AreaNames Area;          // 지역 이름
        public string Title;            // 스테이지 이름
        public string Description;      // 스테이지 설명

        public void Setup(StageAsset asset)
        {
            Name = asset.Name;
            Area = asset.Data.Area;
            SetTitle(asset);
            SetDescription(asset);
        }

        private void SetTitle(StageAsset stageAsset)
        {
            string title = StringGetter.GetString(stageAsset.Name);
            // When the stage name has no localized string, the title falls back to area name plus
            // index. It gets "A-" when only ContainsFirst is set and "B-" when only ContainsSecond
            // is set. For example, area X with index 3 and only ContainsSecond gives "X B-3"; both
            // flags or neither give "X 3".
            if (string.IsNullOrEmpty(title))
            {
                if (stageAsset.Data.ContainsFirst && stageAsset.Data.ContainsSecond)
                {
                    title = StringGetter.GetString(stageAsset.Data.Area) + " " + stageAsset.Data.Index.ToString();
                }
                else if (stageAsset.Data.ContainsFirst)
                {
                    title = StringGetter.GetString(stageAsset.Data.Area) + " A-" + stageAsset.Data.Index.ToString();
                }
                else if (stageAsset.Data.ContainsSecond)
                {
                    title = StringGetter.GetString(stageAsset.Data.Area) + " B-" + stageAsset.Data.Index.ToString();
                }
                else
                {
                    title = StringGetter.GetString(stageAsset.Data.Area) + " " + stageAsset.Data.Index.ToString();
                }
            }

            // Stages of any other map type keep an uncoloured title.
            switch (stageAsset.Data.Type)
            {
                case MapTypes.IngameBoss:
                    title = title.ToColorString(TSColors.Red);
                    break;
                case MapTypes.IngameEvent:
                    title = title.ToColorString(TSColors.Yellow);
                    break;
                case MapTypes.IngameCamp:
                    title = title.ToColorString(TSColors.Green);
                    break;
            }

            title = StringGetter.ConvertStyleToColorString(title);
            Title = title;
        }

        private void SetDescription(StageAsset asset)
        {
            // The description starts from the same localized stage name as the title, not from a
            // separate description string.
            string description = StringGetter.GetString(asset.Name);

            // Event, camp and boss stages get a coloured tag line in front, for example a yellow
            // "(Event)" line followed by the name.
            if (asset.Data.Type == MapTypes.IngameEvent)
            {
                description = ("(Event)\n").ToColorString(TSColors.Yellow) + description;
            }
            else if (asset.Data.Type == MapTypes.IngameCamp)
            {
                description = ("(Camp)\n").ToColorString(TSColors.Green) + description;
            }
            else if (asset.Data.Type == MapTypes.IngameBoss)
            {
                description = ("(Boss)\n").ToColorString(TSColors.Red) + description;
            }

            Description = StringGetter.ConvertStyleToColorString(description);
        }
    }
}
