/*
 * Plain data holder for a pet's soul, value, type, refine and upgrade fields, with no behavior.
 */
using Proto;

public class PetSoulVO
    {
        public int sky_soul;
		public int sky_value;
		public int earth_soul;
		public int earth_value;
		public int life_soul;
		public int life_value;
		public int soul_type;
        public int refine_flag;
        public int refine_value;
        public int upgrade_flag;
    }
