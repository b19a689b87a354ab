// Stand-in for the Google Mobile Ads plugin's GoogleMobileAds.Api.AdRequest and its Builder (keeps the values set).
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        // What the builder was given.
        internal readonly Builder values;

        AdRequest(Builder builder)
        {
            values = builder;
        }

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
