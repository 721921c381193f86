define({'install':{l:[{u:'Install.htm',t:'Installing'}]},'setup':{l:[{u:'Install.htm',t:'Installing'}],e:{'proxy':{l:[{u:'Reference/Settings.htm',t:'Settings'}]}}}});
