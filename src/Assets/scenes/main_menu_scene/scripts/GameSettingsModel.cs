/*
 * Holds sound volume, music volume and screen resolution, and records which of them has changed
 * since the object was made. Each setter ignores a value equal to the current one; otherwise it
 * stores the value and raises the matching Changed flag. The flags carry XmlIgnore, so XML writes
 * only the three values, and nothing here clears a flag once raised.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace Assets.scenes.main_menu_scene.scripts
{
    [Serializable]
    public class GameSettingsModel
    {
        private int soundsVolume;
        private int musicVolume;
        private ResolutionsEnum resolution;

        private bool musicChanged;
        private bool soundChanged;
        private bool resolutionChanged;

	    public int SoundsVolume
	    {
		    get 
		    { 
			    return soundsVolume;
		    }
		    set
		    {
			    if(soundsVolume == value)
				    return;
			    soundsVolume = value;
			    SoundChanged = true;
		    }
	    }
        [XmlIgnore]
        public bool SoundChanged
	    {
		    get
		    {
			    return soundChanged;
		    }
		    private set
		    {
			    soundChanged = value;
		    }
	    }
        public int MusicVolume
	    {
		    get 
		    { 
			    return musicVolume;
		    }
		    set
		    {
			    if(musicVolume == value)
				    return;
			    musicVolume = value;
			    MusicChanged = true;
		    }
	    }
        [XmlIgnore]
        public bool MusicChanged
		{
			get
			{
				return musicChanged;
			}
			private set
			{
				musicChanged = value;
			}
		}
        public ResolutionsEnum Resolution
	    {
		    get 
		    { 
			    return resolution;
		    }
		    set
		    {
			    if(resolution == value)
				    return;
			    resolution = value;
			    ResolutionChanged = true;
		    }
	    }
        [XmlIgnore]
        public bool ResolutionChanged
	    {
		    get
		    {
			    return resolutionChanged;
		    }
		    private set
		    {
			    resolutionChanged = value;
		    }
	    }

        public static GameSettingsModel GetStartModel()
        {
            // The initializer runs the setters on fresh fields. Both volumes go from 0 to 6 and
            // raise their flags. R640X400 is already the default 0, so ResolutionChanged stays
            // false.
            var startModel = new GameSettingsModel() {SoundsVolume = 6, MusicVolume = 6, Resolution = ResolutionsEnum.R640X400};
            return startModel;
        }
        
    }

    /// <summary>
    /// Ordered smallest to largest, each name is R plus width X height; stepping with ++/-- and
    /// dropping the first character rely on this.
    /// </summary>
    public enum ResolutionsEnum
    {
        R640X400,
		R640X480,
		R800X600,
		R1024X768,
		R1152X864,
		R1280X600,
		R1280X720,
		R1280X768,
		R1280X800,
		R1280X960,
		R1280X1024,
		R1360X768,
		R1366X768,
		R1400X1050,
		R1440X900,
		R1600X900,
		R1680X1050,
		R1920X1080
    }
}
