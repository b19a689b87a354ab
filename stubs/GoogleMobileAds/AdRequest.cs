// Stand-in for the Google Mobile Ads plugin's GoogleMobileAds.Api.AdRequest and its Builder (keeps the values set).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest(Builder builder)
        {
            Keywords = new HashSet<string>(builder.keywords);
            Gender = builder.gender;
            Birthday = builder.birthday;
            TagForChildDirectedTreatment = builder.tagForChildDirectedTreatment;
            Extras = new Dictionary<string, string>(builder.extras);
        }

        public HashSet<string> Keywords { get; private set; }

        public Gender? Gender { get; private set; }

        public DateTime? Birthday { get; private set; }

        public bool? TagForChildDirectedTreatment { get; private set; }

        public Dictionary<string, string> Extras { get; private set; }

        public class Builder
        {
            internal readonly HashSet<string> keywords = new HashSet<string>();
            internal Gender? gender;
            internal DateTime? birthday;
            internal bool? tagForChildDirectedTreatment;
            internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder()
            {
            }

            public Builder AddKeyword(string keyword)
            {
                keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                this.gender = gender;
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                this.birthday = birthday;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                this.tagForChildDirectedTreatment = tagForChildDirectedTreatment;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(this);
            }
        }
    }
}
